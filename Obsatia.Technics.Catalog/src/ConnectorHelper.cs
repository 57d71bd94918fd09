/*
 * Places a connector on a part. From the part's port description it derives the connector's
 * direction, its width direction and, unless the port gives a formula, its position.
 * CalculateMultiplyFactor turns a direction into an angle-adjusted vector. CheckValueZero sets any
 * value that rounds to zero at six decimals to exactly 0, removing tiny leftovers of trigonometry.
 */
using System;

using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Cache;
using Obsatia.Technics.Data.Database.Query;
using Obsatia.Technics.Exceptions;
using Obsatia.Technics.Geometry;

namespace Obsatia.Technics.Catalog
{
    public class ConnectorHelper
    {
        /// <summary>
        /// Returns false and leaves the connector unchanged when the part's interpretation has no
        /// description for the connector's port. Otherwise it sets FormulaXYZ, Direction and
        /// WidthDirection, and Position only when the port has no formula, then returns true.
        /// </summary>
        public static bool CalculateConnectorPosition(Part part, Connector connector)
        {
            bool returnValue = false;

            PortDescription portDescription = part.Interpretation.GetPortDescription(connector.Port);
            if (portDescription != null)
            {
                Vector ndDirection = new Vector(portDescription.Direction);
                Vector ndWidthDirection = new Vector(portDescription.WidthDirection);

                //apply angle
                Vector pdDirectionApplyAngle = CalculateMultiplyFactor(ndDirection, part.Angle);

                Matrix m1 = new Matrix();
                m1.Rotate2(0, 0, 0,
                    ndDirection.X, ndDirection.Y, ndDirection.Z,
                    ndWidthDirection.X, ndWidthDirection.Y, ndWidthDirection.Z);

                // The width direction starts from the angle-adjusted direction and is then
                // transformed by the matrix built from the port's original direction and width
                // direction.
                Vector pdWidthDirectionApplyAngle = new Vector(pdDirectionApplyAngle);

                //rotate around
                pdWidthDirectionApplyAngle.TransformBy(m1);

                pdWidthDirectionApplyAngle.X = CheckValueZero(pdWidthDirectionApplyAngle.X, 6);
                pdWidthDirectionApplyAngle.Y = CheckValueZero(pdWidthDirectionApplyAngle.Y, 6);
                pdWidthDirectionApplyAngle.Z = CheckValueZero(pdWidthDirectionApplyAngle.Z, 6);

                connector.FormulaXYZ = portDescription.FormulaXYZ;
                if (string.IsNullOrEmpty(portDescription.FormulaXYZ))
                {
                    double[] position = new double[3];

                    //max length
                    if (connector.ConnectionMethod.ConnectorOnSpie)
                    {
                        position[0] = pdDirectionApplyAngle.X * (connector.ZaagMaat + connector.InsteekMaat);
                        position[1] = pdDirectionApplyAngle.Y * (connector.ZaagMaat + connector.InsteekMaat);
                        position[2] = pdDirectionApplyAngle.Z * (connector.ZaagMaat + connector.InsteekMaat);
                    }
                    else
                    {
                        position[0] = pdDirectionApplyAngle.X * connector.ZaagMaat;
                        position[1] = pdDirectionApplyAngle.Y * connector.ZaagMaat;
                        position[2] = pdDirectionApplyAngle.Z * connector.ZaagMaat;
                    }

                    if (!string.IsNullOrEmpty(connector.AsymDisplayParamCode))
                    {
                        // The asymmetry parameter is looked up on the connector first and on the
                        // part only when the connector lacks it. Its value shifts the position
                        // along AsymDirection, which is first passed through
                        // CalculateMultiplyFactor with angle 0.
                        DisplayParameter dpAsy = connector.GetDisplayParameter(connector.AsymDisplayParamCode) == null ? part.GetDisplayParameter(connector.AsymDisplayParamCode) : connector.GetDisplayParameter(connector.AsymDisplayParamCode);
                        Vector asyFactor = CalculateMultiplyFactor(new Vector(connector.AsymDirection), 0);

                        position[0] = position[0] + (asyFactor.X * dpAsy.DoubleValue);
                        position[1] = position[1] + (asyFactor.Y * dpAsy.DoubleValue);
                        position[2] = position[2] + (asyFactor.Z * dpAsy.DoubleValue);

                        connector.Position = position;
                    }

                    connector.Position = position;
                }

                double[] direction = new double[3];
                direction[0] = pdDirectionApplyAngle.X * 1;
                direction[1] = pdDirectionApplyAngle.Y * 1;
                direction[2] = pdDirectionApplyAngle.Z * 1;
                connector.Direction = direction;

                double[] widthDirection = new double[3];
                widthDirection[0] = pdWidthDirectionApplyAngle.X * 1;
                widthDirection[1] = pdWidthDirectionApplyAngle.Y * 1;
                widthDirection[2] = pdWidthDirectionApplyAngle.Z * 1;
                connector.WidthDirection = widthDirection;

                returnValue = true;
            }

            return returnValue;
        }

        /// <summary>
        /// When at least two components are non-zero, X is scaled by cos, Z by sin, and Y by sin if
        /// X is non-zero and by cos otherwise. A vector with only one non-zero axis comes back
        /// unchanged whatever the angle. Example: (1,1,0) at 90 degrees gives X = cos 90 ≈ 6e-17,
        /// which snaps to 0, and Y = 1, so (0,1,0); at 0 degrees it gives (1,0,0). A zero vector
        /// gives (0,0,0).
        /// </summary>
        internal static Vector CalculateMultiplyFactor(Vector oVecCon, double dAngleDegree)
        {
            double dX = 0.0;
            double dY = 0.0;
            double dZ = 0.0;
            
            //convert degrees to radians
            double dAngleRad = dAngleDegree * Math.PI / 180.0;

            if ((oVecCon.X != 0.0 && (oVecCon.Y != 0.0 || oVecCon.Z != 0)) ||
                (oVecCon.Y != 0.0 && oVecCon.Z != 0))
            {
                //make angles real
                dX = oVecCon.X != 0.0 ? oVecCon.X * Math.Cos(dAngleRad) : 0.0;
                dY = oVecCon.Y != 0.0 ? (oVecCon.X != 0.0 ? oVecCon.Y * Math.Sin(dAngleRad) : oVecCon.Y * Math.Cos(dAngleRad)) : 0.0;
                dZ = oVecCon.Z != 0 ? oVecCon.Z * Math.Sin(dAngleRad) : 0.0;
            }
            else
            {
                if (oVecCon.X != 0.0)
                {
                    dX = oVecCon.X;
                }
                else if (oVecCon.Y != 0.0)
                {
                    dY = oVecCon.Y;
                }
                else if (oVecCon.Z != 0)
                {
                    dZ = oVecCon.Z;
                }
            }

            dX = CheckValueZero(dX, 6);
            dY = CheckValueZero(dY, 6);
            dZ = CheckValueZero(dZ, 6);

            return new Vector(dX, dY, dZ);
        }

        /// <summary>
        /// Only values whose rounding to Precision decimals is 0 are replaced; others come back
        /// unrounded. Example with a precision of 6: 4e-7 becomes 0, while 6e-7 rounds to 0.000001
        /// and so is returned as 6e-7.
        /// </summary>
        internal static double CheckValueZero(double Value2Check, int Precision)
        {
            if (Math.Round(Value2Check, Precision) == 0)
            {
                Value2Check = 0;
            }

            return Value2Check;
        }
    }
}
