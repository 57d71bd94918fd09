using System;
using Autodesk.Revit.DB;

namespace Galritra.Revit
{
    /// <summary>
    /// A point that sorts: by X, then Y, then Z, each within the repository's tolerance.
    /// </summary>
    public class XyzComparable : XYZ, IComparable<XyzComparable>
    {
        private const double _eps = 1.0e-9;

        public XyzComparable(XYZ a) : base(a.X, a.Y, a.Z)
        {
        }

        public int CompareTo(XyzComparable other)
        {
            var d = Compare(X, other.X);
            if (d == 0)
            {
                d = Compare(Y, other.Y);
                if (d == 0)
                {
                    d = Compare(Z, other.Z);
                }
            }
            return d;
        }

        private static int Compare(double a, double b)
        {
            return Math.Abs(a - b) < _eps ? 0 : (a < b ? -1 : 1);
        }
    }
}
