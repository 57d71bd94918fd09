/*
 * Converts between arrays, XYZ and mXYZ, and between feet and millimetre values by the factor
 * 304.8. It also converts power, voltage and airflow values through Unit, and DegreeToString
 * formats angles for display.
 */
using System;
using Autodesk.Revit.DB;

namespace RalneFen.Util;

public static partial class Util
{
    /// <summary>
    /// A null array or one with fewer than three elements gives zero; elements past index 2 are
    /// ignored.
    /// </summary>
    public static XYZ Double2XYZ(double[] position3d)
    {
        if (position3d == null || position3d.Length < 3)
            return XYZ.Zero;
        else
            return new XYZ(position3d[0], position3d[1], position3d[2]);
    }

    public static XYZ DoubleM2XYZ(double[] position3d)
    {
        if (position3d == null || position3d.Length < 3)
            return XYZ.Zero;
        else
            return new XYZ(m2F(position3d[0]), m2F(position3d[1]), m2F(position3d[2]));
    }

    public static mXYZ Double2mXYZ(double[] position3d)
    {
        if (position3d == null || position3d.Length < 3)
            return mXYZ.Zero;
        else
            return new mXYZ(position3d[0], position3d[1], position3d[2]);
    }

    /// <summary>
    /// A null point gives {0, 0, 0} rather than null.
    /// </summary>
    public static double[] XYZ2Double(XYZ point)
    {
        double[] dArray = new double[3];
        if (point == null)
        {
            return dArray;
        }

        dArray[0] = point.X;
        dArray[1] = point.Y;
        dArray[2] = point.Z;
        return dArray;
    }

    public static double[] XYZ2MDouble(XYZ point)
    {
        double[] dArray = new double[3];
        if (point == null)
        {
            return dArray;
        }

        dArray[0] = F2m(point.X);
        dArray[1] = F2m(point.Y);
        dArray[2] = F2m(point.Z);
        return dArray;
    }

    /// <summary>
    /// 304.8 is the number of millimetres in a foot: 2 feet give 609.6, and m2F turns 609.6 back
    /// into 2.
    /// </summary>
    public static double F2m(double feetValue)
    {
        return feetValue * 304.8;
    }

    public static double m2F(double mmValue)
    {
        return mmValue / 304.8;
    }

    public static string DegreeToString(double value)
    {
        // A value such as 45.02 rounds to 45 both ways and prints as 45, while 45.3 prints as 45.3
        // through DecimalToString's en-US format. The F0 path uses the current culture.
        if (Math.Round(value) == Math.Round(value, 1))
            return value.ToString("F0");
        return DecimalToString(value, "F1");
    }

    public static double Watt2rvt(double wattValue)
    {
        // Each to/from pair passes the same display unit type to Unit.ConvertToAPI and
        // Unit.ConvertFromAPI, but the argument order differs between the two calls.
        return Unit.ConvertToAPI(wattValue, RalneFen.Definitions.RevitDisplayUnitType.DUT_WATTS);

    }

    public static double rvt2Watt(double rvtValue)
    {
        return Unit.ConvertFromAPI(RalneFen.Definitions.RevitDisplayUnitType.DUT_WATTS, rvtValue);
    }
    public static double Volts2rvt(double voltsValue)
    {
        return Unit.ConvertToAPI(voltsValue, RalneFen.Definitions.RevitDisplayUnitType.DUT_VOLTS);
    }

    public static double rvt2Volts(double rvtValue)
    {
        return Unit.ConvertFromAPI(RalneFen.Definitions.RevitDisplayUnitType.DUT_VOLTS, rvtValue);
    }

    public static double M3hToCFS(double m3hValue)
    {
        return Unit.ConvertToAPI(m3hValue, RalneFen.Definitions.RevitDisplayUnitType.DUT_CUBIC_METERS_PER_HOUR);
    }

    public static double CFSToM3h(double cfsValue)
    {
        return Unit.ConvertFromAPI(RalneFen.Definitions.RevitDisplayUnitType.DUT_CUBIC_METERS_PER_HOUR, cfsValue);
    }
}
