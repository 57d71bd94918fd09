/*
 * Converts between degrees and radians, and between Revit's XYZ and the Obsatia Point and Vector
 * types. The M variants scale each coordinate through m2F or XYZ2MDouble, while the others copy
 * values unchanged. Null inputs map to a zero XYZ or a default Point or Vector instead of
 * throwing.
 */
using Obsatia.Technics.Geometry;
using Autodesk.Revit.DB;
using Point = Obsatia.Technics.Geometry.Point;
using Vector = Obsatia.Technics.Geometry.Vector;

namespace RalneFen.Util;

public static partial class Util
{
    /// <summary>
    /// For example, 180 degrees gives π, and R2G turns π back into 180.
    /// </summary>
    public static double G2R(double degree)
    {
        return (degree * System.Math.PI) / 180.0;
    }

    public static double R2G(double radians)
    {
        return (180.0 * radians) / System.Math.PI;
    }
    
    public static mXYZ XYZ2mXYZ(XYZ vector)
    {
        return new mXYZ(vector.X, vector.Y, vector.Z);
    }



    /// <summary>
    /// Divides each coordinate by 304.8 through m2F.
    /// </summary>
    public static XYZ XYZ2F(XYZ point)
    {
        return new XYZ(m2F(point.X), m2F(point.Y), m2F(point.Z));
    }

    /// <summary>
    /// Reads indices 0 to 2, so a null or shorter array throws, unlike DoubleM2XYZ, which returns
    /// zero for such arrays.
    /// </summary>
    public static XYZ XYZ2F(double[] point)
    {
        return new XYZ(m2F(point[0]), m2F(point[1]), m2F(point[2]));
    }
    public static XYZ Point2XYZ(Point position3d)
    {
        if (position3d == null)
            return XYZ.Zero;
        else
            return new XYZ(position3d.X, position3d.Y, position3d.Z);
    }

    public static XYZ PointM2XYZ(Point position3d)
    {
        if (position3d == null)
            return XYZ.Zero;
        else
            return new XYZ(m2F(position3d.X), m2F(position3d.Y), m2F(position3d.Z));
    }

    public static XYZ Vector2XYZ(Vector vector3d)
    {
        if (vector3d == null)
            return XYZ.Zero;
        else
            return new XYZ(vector3d.X, vector3d.Y, vector3d.Z);
    }

    public static XYZ VectorM2XYZ(Vector vector3d)
    {
        if (vector3d == null)
            return XYZ.Zero;
        else
            return new XYZ(m2F(vector3d.X), m2F(vector3d.Y), m2F(vector3d.Z));
    }

    public static Point XYZ2Point(XYZ point)
    {
        if (point == null)
            return new Point();
        else
            return new Point(XYZ2Double(point));
    }

    public static Vector XYZ2Vector(XYZ vector)
    {
        if (vector == null)
            return new Vector();
        else
            return new Vector(XYZ2Double(vector));
    }

    public static Point XYZ2MPoint(XYZ point)
    {
        if (point == null)
            return new Point();
        else
            return new Point(XYZ2MDouble(point));
    }

    /// <summary>
    /// XYZ2MDouble multiplies by 304.8, so the vector (1,0,0) becomes (304.8,0,0).
    /// </summary>
    public static Vector XYZ2MVector(XYZ vector)
    {
        if (vector == null)
            return new Vector();
        else
            return new Vector(XYZ2MDouble(vector));
    }
}
