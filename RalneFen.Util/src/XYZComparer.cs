/*
 * Orders Revit XYZ points by their vector length, which is their distance from the origin.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace RalneFen.Util
{
    public class XYZComparer : IComparer<XYZ>
    {
        public int Compare(XYZ a, XYZ b)
        {
            Int32 result = 0;

            // If either argument is null, the method returns 0, so null counts as equal to any
            // point.
            if (a == null || b == null)
            {
                return (result);
            }

            if (a.GetLength() > b.GetLength())
            {
                result = 1;
            }
            else if (a.GetLength() < b.GetLength())
            {
                result = -1;
            }
            // Lengths 3 and 5 give -1, and points of equal length such as (3,4,0) and (0,0,5) give
            // 0.
            return (result);
        }

        public XYZComparer()
        {
        }

    }
}
