/*
 * Wraps a Revit XYZ whose coordinates are kept in the unit produced by Util.F2m, in the same way
 * as mUV. The XYZ constructor applies F2m and ToXYZ applies m2F, while the numeric and array
 * constructors and ToXYZVector use the stored values as they are. Dot, cross and triple products,
 * length and the operators compute on stored values; angles, distances, rotations and tolerance
 * checks go through ToXYZ and Revit's XYZ and Transform methods, and results that are vectors or
 * lengths are converted back with F2m. Instances never change after construction.
 */
using Autodesk.Revit.DB;
using System;

namespace RalneFen.Util
{
    public class mXYZ
    {
        private XYZ m_xyz = XYZ.Zero;

        public mXYZ()
        {
            m_xyz = XYZ.Zero;
        }

        public mXYZ(XYZ xyz)
        {
            m_xyz = new XYZ(RalneFen.Util.Util.F2m(xyz.X), RalneFen.Util.Util.F2m(xyz.Y), RalneFen.Util.Util.F2m(xyz.Z));
        }

        public mXYZ(double x, double y, double z)
        {
            m_xyz = new XYZ(x, y, z);
        }

        /// <summary>
        /// point needs at least three entries; extras are ignored and a shorter array throws
        /// IndexOutOfRangeException.
        /// </summary>
        public mXYZ(double[] point)
        {
            m_xyz = new XYZ(point[0], point[1], point[2]);
        }

        public XYZ ToXYZ()
        {
            return new XYZ(RalneFen.Util.Util.m2F(m_xyz.X), RalneFen.Util.Util.m2F(m_xyz.Y), RalneFen.Util.Util.m2F(m_xyz.Z));
        }

        /// <summary>
        /// Returns the stored XYZ without m2F, for callers that need the stored unit unchanged.
        /// </summary>
        public XYZ ToXYZVector()
        {
            return m_xyz;
        }
        public double[] ToArray()
        {
            return new double[3] { m_xyz.X, m_xyz.Y, m_xyz.Z };
        }
        public static mXYZ operator -(mXYZ source)
        {
            return source.Negate();
        }

        public static mXYZ operator -(mXYZ left, mXYZ right)
        {
            return new mXYZ(left.X - right.X, left.Y - right.Y, left.Z - right.Z);
        }

        public static mXYZ operator *(double value, mXYZ right)
        {
            return right.Multiply(value);
        }
        public static mXYZ operator *(mXYZ left, double value)
        {
            return left.Multiply(value);
        }
        public static mXYZ operator /(mXYZ left, double value)
        {
            return new mXYZ(left.X / value, left.Y / value, left.Z / value);
        }

        public static mXYZ operator +(mXYZ left, mXYZ right)
        {
            return left.Add(right);
        }

        /// <summary>
        /// Gets global base vector along X direction(i.e. (1,0,0))
        /// </summary>
        public static mXYZ BasisX { get => new mXYZ(1, 0, 0); }

        /// <summary>
        /// Gets global base unit-vector along Y direction( (0,1,0) )
        /// </summary>
        public static mXYZ BasisY { get => new mXYZ(0, 1, 0); }
        /// <summary>
        /// Gets global base unit-vector along Z direction( (0,0,1) )
        /// </summary>
        public static mXYZ BasisZ { get => new mXYZ(0, 0, 1); }
        /// <summary>
        /// Gets a vector with all zero coordinates
        /// </summary>
        public static mXYZ Zero { get => new mXYZ(0, 0, 0); }

        /// <summary>
        /// X-coordinate of the XYZ
        /// </summary>
        /// <returns>Returns the X-coordinate of the XYZ</returns>
        public double X
        {
            get
            {
                return m_xyz.X;
            }
        }
        /// <summary>
        /// Y-coordinate of the XYZ
        /// </summary>
        /// <returns>Returns the Y-coordinate of the XYZ</returns>
        public double Y
        {
            get
            {
                return m_xyz.Y;
            }
        }

        /// <summary>
        /// Z-coordinate of the XYZ
        /// </summary>
        /// <returns>Returns the Z-coordinate of the XYZ</returns>
        public double Z
        {
            get
            {
                return m_xyz.Z;
            }
        }

        /// <summary>
        /// Gets indexed XYZ coordinate.
        /// </summary>
        /// <param name="idx">
        /// Index of coordinate.
        /// Subscript operator provides "X" coordinate when index is 0, "Y" coordinate
        /// for index 1, and "Z" for index 2.
        /// </param>
        /// <returns>
        /// returns XYZ coordinates from index
        /// </returns>
        public double this[int idx]
        {
            get
            {
                double ret = 0;
                switch (idx)
                {
                    case 0:
                        ret = X;
                        break;
                    case 1:
                        ret = Y;
                        break;
                    case 2:
                        ret = Z;
                        break;
                }
                return ret;
            }
        }

        public mXYZ Add(mXYZ source)
        {
            return new mXYZ(
                X + source.X,
                Y + source.Y,
                Z + source.Z);
        }

        public double AngleOnPlaneTo(mXYZ right, mXYZ normal)
        {
            // right and normal are converted and normalised before Revit measures the angle; this
            // vector is passed without normalising.
            return ToXYZ().AngleOnPlaneTo(right.ToXYZ().Normalize(), normal.ToXYZ().Normalize());
        }

        public double AngleTo(mXYZ source)
        {
            return ToXYZ().AngleTo(source.ToXYZ());
        }

        public mXYZ CrossProduct(mXYZ source)
        {
            // Works on stored values, so the result stays in the stored unit without a conversion
            // round trip.
            XYZ cross = m_xyz.CrossProduct(source.m_xyz);
            return new mXYZ(cross.X, cross.Y, cross.Z);
        }

        public mXYZ CrossProductNormalised(mXYZ source)
        {
            // The unit cross product is wrapped by the mXYZ(XYZ) constructor, which scales it with
            // F2m, so the second Normalize restores unit length.
            return new mXYZ(ToXYZ().CrossProduct(source.ToXYZ()).Normalize()).Normalize();
        }

        public double DistanceTo(mXYZ source)
        {
            // Revit measures the distance in its own unit and F2m brings it back to the stored
            // unit.
            return RalneFen.Util.Util.F2m(ToXYZ().DistanceTo(source.ToXYZ()));
        }
        public mXYZ Divide(double value)
        {
            return new mXYZ(ToXYZ().Divide(value));
        }

        public double DotProduct(mXYZ source)
        {
            return X * source.X + Y * source.Y + Z * source.Z;
        }

        public double GetLength()
        {
            return Math.Sqrt(Math.Pow(X, 2) + Math.Pow(Y, 2) + Math.Pow(Z, 2));
        }

        public bool IsAlmostEqualTo(mXYZ source)
        {
            return ToXYZ().IsAlmostEqualTo(source.ToXYZ());
        }

        public bool IsAlmostEqualTo(mXYZ source, double tolerance)
        {
            return ToXYZ().IsAlmostEqualTo(source.ToXYZ(), RalneFen.Util.Util.m2F(tolerance));
        }

        public bool IsUnitLength()
        {
            // Rounded to 6 decimals, so a length of 1.0000004 counts as unit and 1.000001 does
            // not.
            return Math.Round(GetLength(), 6).Equals(1.0);
        }

        public bool IsZeroLength()
        {
            return ToXYZ().IsZeroLength();
        }

        public mXYZ Multiply(double value)
        {
            return new mXYZ(X * value, Y * value, Z * value);
        }

        public mXYZ Negate()
        {
            return new mXYZ(-X, -Y, -Z);
        }

        public mXYZ Normalize()
        {
            // Zero length is judged by Revit's tolerance on the converted vector; such a vector
            // returns Zero instead of being divided by its length.
            if (IsZeroLength())
            {
                return Zero;
            }
            double factor = 1.0d / GetLength();
            return Multiply(factor);
        }

        public mXYZ Subtract(mXYZ source)
        {
            return new mXYZ(X - source.X, Y - source.Y, Z - source.Z);
        }

        public override string ToString()
        {
            // Coordinates are rounded to 9 decimals and separated by semicolons, e.g. "1;0;0".
            return Math.Round(X, 9) + ";" + Math.Round(Y, 9) + ";" + Math.Round(Z, 9);
        }

        public double TripleProduct(mXYZ middle, mXYZ right)
        {
            return m_xyz.TripleProduct(middle.m_xyz, right.m_xyz);
        }

        public bool IsParallelTo(mXYZ vector)
        {
            // Both vectors are normalised, so this compares the absolute cosine of their angle
            // with 1, and opposite directions count as parallel. A zero vector normalises to Zero,
            // giving a dot product of 0, so |0 - 1| = 1 is what gets compared with
            // Util.EqualPointF.
            return (Math.Abs(Math.Abs(Normalize().DotProduct(vector.Normalize())) - 1) < Util.EqualPointF);
        }

        public bool IsPerpendicularTo(mXYZ vector)
        {
            // Perpendicular when the dot product of the unit vectors lies within Util.EqualPointF
            // of zero, whichever way either vector points.
            return (Math.Abs(Normalize().DotProduct(vector.Normalize())) < Util.EqualPointF);
        }

        public mXYZ RotateBy(double angle, mXYZ axis)
        {
            // The axis is converted and normalised, and the rotation turns about a line through
            // the world origin. OfVector ignores translation, the angle is in radians as for Revit
            // rotations, and the result goes back through F2m.
            return new mXYZ(Transform.CreateRotationAtPoint(axis.ToXYZ().Normalize(), angle, XYZ.Zero).OfVector(this.ToXYZ()));
        }
    }
}
