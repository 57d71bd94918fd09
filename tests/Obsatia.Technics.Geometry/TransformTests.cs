/*
 * Checks the geometry Matrix through three facts: an axis rotation and its inverse, Rotate2
 * turning one direction onto another, and the mirror flag with FromArray's length check. Points
 * and vectors are moved in place by TransformBy, and the Near helpers compare each coordinate
 * within an absolute 1e-6.
 */
using System;
using Obsatia.Technics.Exceptions;
using Obsatia.Technics.Geometry;
using Xunit;

namespace RalneFen.Tests.ObsatiaTechnicsGeometry
{
    public class TransformTests
    {
        /// <summary>
        /// Absolute tolerance, so a coordinate of 0 passes for any result below 1e-6 in size.
        /// </summary>
        internal static void Near(double expected, double actual) => Assert.True(Math.Abs(expected - actual) < 1e-6, $"expected {expected}, got {actual}");
        internal static void Near(double x, double y, double z, Point p) { Near(x, p.X); Near(y, p.Y); Near(z, p.Z); }
        internal static void Near(double x, double y, double z, Vector v) { Near(x, v.X); Near(y, v.Y); Near(z, v.Z); }

        [Fact]
        public void RotationAboutAnAxisAndItsInverseRoundTrip()
        {
            // Quarter turn about the vertical axis through (10, 0, 0), clockwise seen from +Z.
            var m = new Matrix();
            // The axis runs from (10,0,0) to (10,0,5); the point lies 1 along +X from it, and a
            // clockwise quarter turn carries that offset to (0,-1,0), giving (10,-1,0).
            m.Rotate(10, 0, 0, 10, 0, 5, Math.PI / 2);
            var p = new Point(11, 0, 0);
            p.TransformBy(m);
            Near(10, -1, 0, p);

            // The inverse is built from m and then inverted, so applying it to the turned point
            // must bring back (11,0,0).
            var inverse = new Matrix(m);
            inverse.Invert();
            p.TransformBy(inverse);
            Near(11, 0, 0, p);
        }

        [Fact]
        public void Rotate2TurnsOldDirectionOntoNewIncludingTheHalfTurn()
        {
            var m = new Matrix();
            m.Rotate2(0, 0, 0, 1, 0, 0, 0, 1, 0);
            var v = new Vector(1, 0, 0);
            v.TransformBy(m);
            Near(0, 1, 0, v);

            // Opposite directions have no cross product: a half turn about a perpendicular axis.
            m = new Matrix();
            // The inverse is built from m and then inverted, so applying it to the turned point
            // must bring back (11,0,0).
            m.Rotate2(0, 0, 0, 1, 0, 0, -1, 0, 0);
            v = new Vector(1, 0, 0);
            v.TransformBy(m);
            Near(-1, 0, 0, v);
        }

        [Fact]
        public void MirroringAndArrayLengthAreChecked()
        {
            var m = new Matrix();
            Assert.False(m.IsMirrored);
            // A negative scale on one axis is what sets IsMirrored.
            m.Scale(-1, 1, 1);
            Assert.True(m.IsMirrored);
            // An array of 12 values is rejected with TechnicsException.
            Assert.Throws<TechnicsException>(() => m.FromArray(new double[12]));
        }
    }
}
