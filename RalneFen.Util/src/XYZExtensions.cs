/*
 * Extension methods on Revit XYZ for rotation about an axis through the origin, conversion to
 * arrays (raw or through Util.F2m), projection onto a plane, parallel and perpendicular tests
 * within Util.EqualPointF, and six-decimal text.
 */
using System;
using Autodesk.Revit.DB;

namespace RalneFen.Util
{
    public static class XYZExtensions
    {
        public static XYZ RotateBy(this XYZ point, double angle, XYZ axis)
        {
            // The axis is normalized before use, so only its direction matters, and it passes
            // through the origin. The point is rotated as a vector.
            return Transform.CreateRotationAtPoint(axis.Normalize(), angle, XYZ.Zero).OfVector(point);
        }
        public static double[] ToArray(this XYZ point)
        {
            return new double[] { point.X, point.Y, point.Z };
        }

        public static double[] ToArrayM(this XYZ point)
        {
            return new double[] { Util.F2m(point.X), Util.F2m(point.Y), Util.F2m(point.Z) };
        }

        public static bool IsParallelTo(this XYZ baseVector, XYZ vector)
        {
            // The test compares the absolute cosine with 1, so vectors pointing in opposite
            // directions also count as parallel.
            return Math.Abs(Math.Abs(baseVector.Normalize().DotProduct(vector.Normalize())) - 1) < Util.EqualPointF;
        }

        public static UV ToUV(this XYZ point, Plane plane)
        {
            // The offset from the plane origin is projected onto XVec and YVec. For example, point
            // (2,3,5) on an XY plane at the origin gives UV(2,3).
            XYZ pos = point - plane.Origin;
            double u = pos.DotProduct(plane.XVec);
            double v = pos.DotProduct(plane.YVec);
            return new UV(u, v);
        }

        public static bool IsPerpendicularTo(this XYZ baseVector, XYZ vector)
        {
            // The vectors count as perpendicular when the cosine of the angle between them is
            // within tolerance of 0.
            return Math.Abs(baseVector.Normalize().DotProduct(vector.Normalize())) < Util.EqualPointF;
        }

        public static string ToString6(this XYZ point) => string.Format("{0},{1},{2}", Math.Round(point.X, 6), Math.Round(point.Y, 6), Math.Round(point.Z, 6));
    }
}
