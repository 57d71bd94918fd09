using System;
using System.Globalization;
using Autodesk.Revit.DB;

namespace RalneFen.CADConversion
{
    internal static class MatrixUtility
    {
        /// <summary>
        /// The transform turned by the rotations "x;y;z" (degrees about X, then Y, then Z); an empty or
        /// short string leaves the missing rotations 0.
        /// </summary>
        public static Transform GetRotatedTransform(Transform transform, string rotations)
        {
            double[] angles = new double[3];
            string[] parts = (rotations ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.None);
            for (int i = 0; i < 3 && i < parts.Length; i++)
            {
                double angle;
                if (double.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out angle))
                {
                    angles[i] = angle;
                }
            }

            Transform rotation = Transform.CreateRotation(XYZ.BasisZ, Util.Util.G2R(angles[2]))
                .Multiply(Transform.CreateRotation(XYZ.BasisY, Util.Util.G2R(angles[1])))
                .Multiply(Transform.CreateRotation(XYZ.BasisX, Util.Util.G2R(angles[0])));
            return transform.Multiply(rotation);
        }
    }
}
