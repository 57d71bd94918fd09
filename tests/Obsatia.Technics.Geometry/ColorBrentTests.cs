/*
 * Tests the contrast colour converter, which keeps the last colour between calls, and the Brent
 * minimiser, which evaluates a function supplied through an event.
 */
using System;
using Obsatia.Technics.Geometry;
using Obsatia.Technics.Geometry.Color;
using Xunit;

namespace RalneFen.Tests.ObsatiaTechnicsGeometry
{
    public class ColorBrentTests
    {
        private static byte[] Contrast(RGBtoContrastConverter converter, byte r, byte g, byte b)
        {
            // One converter is reused across calls, so its remembered colour carries over.
            var c = converter.GetContrastColor(new RGBColor { Red = r, Green = g, Blue = b });
            return new[] { c.Red, c.Green, c.Blue };
        }

        [Fact]
        public void ContrastColourOpposesTheStrongestChannel()
        {
            var converter = new RGBtoContrastConverter();
            Assert.Equal(new byte[] { 10, 245, 10 }, Contrast(converter, 255, 0, 0));
            Assert.Equal(new byte[] { 245, 245, 10 }, Contrast(converter, 0, 0, 255));
            Assert.Equal(new byte[] { 10, 10, 10 }, Contrast(converter, 255, 255, 255));
            // Mid grey passes no channel, so the previous contrast colour stays.
            Assert.Equal(new byte[] { 10, 10, 10 }, Contrast(converter, 128, 128, 128));
        }

        [Fact]
        public void BrentFindsTheMinimumOfTheSuppliedFunction()
        {
            var brent = new Brent();
            // (x-2)^2+1 has its minimum, 1, at x 2.
            brent.Function += (sender, e) => e.Result = (e.Abcissa - 2) * (e.Abcissa - 2) + 1;
            // The three values passed give f(0)=5, f(1)=2 and f(5)=10, so the middle point lies
            // below both ends.
            Assert.True(Math.Abs(brent.FindMinimum(0, 1, 5) - 2) < 1e-4);
            Assert.InRange(brent.Iterations, 1, 100);
        }
    }
}
