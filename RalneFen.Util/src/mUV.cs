/*
 * Wraps a Revit UV whose coordinates are kept in the unit produced by Util.F2m. Building from a UV
 * applies F2m, building from numbers or an array stores them as given, and ToUV applies m2F to
 * return Revit's unit. Operators and members such as DotProduct and Multiply compute on the stored
 * values directly, while AngleTo, DistanceTo, Divide and the tolerance checks round-trip through
 * ToUV and Revit's UV methods. The stored UV is set only by constructors, so every operation
 * returns a new instance.
 */
using Autodesk.Revit.DB;
using System;

namespace RalneFen.Util
{
    public class mUV
    {
        private UV m_uv = UV.Zero;

        public mUV()
        {
            m_uv = UV.Zero;
        }

        public mUV(UV uv)
        {
            m_uv = new UV(RalneFen.Util.Util.F2m(uv.U), RalneFen.Util.Util.F2m(uv.V));
        }

        public mUV(double u, double v)
        {
            m_uv = new UV(u, v);
        }

        /// <summary>
        /// point needs at least two entries; extra entries are ignored and a shorter array throws
        /// IndexOutOfRangeException.
        /// </summary>
        public mUV(double[] point)
        {
            m_uv = new UV(point[0], point[1]);
        }

        public UV ToUV()
        {
            return new UV(RalneFen.Util.Util.m2F(m_uv.U), RalneFen.Util.Util.m2F(m_uv.V));
        }

        public double[] ToArray()
        {
            return new double[2] { m_uv.U, m_uv.V };
        }

        public static mUV operator -(mUV source)
        {
            return source.Negate();
        }

        public static mUV operator -(mUV left, mUV right)
        {
            return new mUV(left.X - right.X, left.Y - right.Y);
        }

        public static mUV operator *(double value, mUV right)
        {
            return right.Multiply(value);
        }
        public static mUV operator *(mUV left, double value)
        {
            return left.Multiply(value);
        }
        public static mUV operator /(mUV left, double value)
        {
            return new mUV(left.X / value, left.Y / value);
        }

        public static mUV operator +(mUV left, mUV right)
        {
            return left.Add(right);
        }

        /// <summary>
        /// Gets global base unit-vector along U direction
        /// </summary>
        public static mUV BasisU
        {
            get
            {
                return new mUV(1, 0);
            }
        }

        /// <summary>
        /// Gets global base unit-vector along V direction
        /// </summary>
        public static mUV BasisV
        {
            get
            {
                return new mUV(0, 1);
            }
        }
        /// <summary>
        /// Gets a vector with all zero coordinates
        /// </summary>
        public static mUV Zero
        {
            get
            {
                return new mUV(0, 0);
            }
        }

        /// <summary>
        /// U-coordinate of the UV
        /// </summary>
        /// <returns>Returns the U-coordinate of the UV</returns>
        public double X
        {
            get
            {
                return m_uv.U;
            }
        }

        /// <summary>
        /// V-coordinate of the UV
        /// </summary>
        /// <returns>Returns the V-coordinate of the UV</returns>
        public double Y
        {
            get
            {
                return m_uv.V;
            }
        }

        /// <summary>
        /// Gets indexed UV coordinate.
        /// </summary>
        /// <param name="idx">
        /// Index of coordinate.
        /// Subscript operator provides "U" coordinate when index is 0, "V" coordinate for index 1, otherwise 0
        /// </param>
        /// <returns>
        /// return the UV coordinate by index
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
                }
                return ret;
            }
        }

        public mUV Add(mUV source)
        {
            return new mUV(X + source.X, Y + source.Y);
        }

        public double AngleTo(mUV source)
        {
            return ToUV().AngleTo(source.ToUV());
        }

        /// <summary>
        /// Returns the scalar z-component of the 2D cross product: (1,0) × (0,1) = 1, and swapping
        /// the operands gives -1.
        /// </summary>
        public double CrossProduct(mUV source)
        {
            return X * source.Y - Y * source.X;
        }

        /// <summary>
        /// Revit measures the distance in its own unit and F2m brings it back to the stored unit.
        /// </summary>
        public double DistanceTo(mUV source)
        {
            return RalneFen.Util.Util.F2m(ToUV().DistanceTo(source.ToUV()));
        }

        public mUV Divide(double value)
        {
            // ToUV applies m2F and the mUV(UV) constructor applies F2m, so the quotient ends in
            // the stored unit.
            return new mUV(ToUV().Divide(value));
        }

        public double DotProduct(mUV source)
        {
            return X * source.X + Y * source.Y;
        }

        public double GetLength()
        {
            return Math.Sqrt(Math.Pow(X, 2) + Math.Pow(Y, 2));
        }

        public bool IsAlmostEqualTo(mUV source)
        {
            return ToUV().IsAlmostEqualTo(source.ToUV());
        }

        public bool IsAlmostEqualTo(mUV source, double tolerance)
        {
            // The tolerance is given in the stored unit and converted with m2F before Revit
            // compares.
            return ToUV().IsAlmostEqualTo(source.ToUV(), RalneFen.Util.Util.m2F(tolerance));
        }

        public bool IsUnitLength()
        {
            // Rounding to 6 decimals lets small drift pass: a length of 0.9999996 rounds to 1 and
            // counts, while 0.999999 does not.
            return Math.Round(GetLength(), 6).Equals(1.0);
        }

        public bool IsZeroLength()
        {
            return ToUV().IsZeroLength();
        }

        public mUV Multiply(double value)
        {
            return new mUV(X * value, Y * value);
        }

        public mUV Negate()
        {
            return new mUV(-X, -Y);
        }

        public mUV Normalize()
        {
            // Zero length is judged by Revit's tolerance on the converted UV; such a vector
            // returns Zero instead of being divided by its length.
            if (IsZeroLength())
            {
                return Zero;
            }
            double factor = 1.0d / GetLength();
            return Multiply(factor);
        }

        public mUV Subtract(mUV source)
        {
            return new mUV(X - source.X, Y - source.Y);
        }

        public override string ToString()
        {
            return Math.Round(X, 9) + "," + Math.Round(Y, 9);
        }
    }
}
