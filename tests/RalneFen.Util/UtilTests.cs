/*
 * Pins down the geometry, unit and string helpers against fixed numbers, with Revit types built
 * directly in the test. The constructor records the host version before each test runs. Transform
 * tests check how the builder's vector arguments become basis vectors, and that a transform
 * survives conversion to a millimetre array and back. The string test switches the thread culture
 * to show that parsing ignores it, then restores the culture.
 */
using System.Globalization;
using System.Threading;
using Autodesk.Revit.DB;
using RalneFen.Revit20xx;
using RalneFen.Util;
using Xunit;

namespace RalneFen.Tests.RalneFenUtil
{
    /// <summary>Transforms, geometry, unit and string helpers.</summary>
    public class UtilTests
    {
        public UtilTests()
        {
            // xUnit builds a new instance for every test, so the version is set before each one.
            RvtVersion.SetRevitVersion(new Autodesk.Revit.ApplicationServices.Application().VersionNumber);
        }

        [Fact]
        public void TransformBuilderPlacesAPoint()
        {
            Transform transform = new TransformBuilder(new XYZ(1, 2, 3), new XYZ(0, 2, 0), new XYZ(-1, 0, 0)).ToTransform();

            // The point (1,0,0) lands on the origin plus the normalised second argument,
            // (1,2,3)+(0,1,0). So (0,2,0) becomes BasisX and (-1,0,0) becomes BasisY, and their
            // cross product gives BasisZ.
            Assert.True(transform.OfPoint(new XYZ(1, 0, 0)).IsAlmostEqualTo(new XYZ(1, 3, 3)));
            Assert.True(transform.BasisZ.IsAlmostEqualTo(XYZ.BasisZ));
            // With these arguments the test expects the resulting BasisZ to equal the third
            // argument.
            Assert.True(TransformBuilder.GetTransForm(XYZ.Zero, XYZ.BasisX, XYZ.BasisY).BasisZ.IsAlmostEqualTo(XYZ.BasisY));
        }

        [Fact]
        public void TransformSurvivesTheMetricArrayRoundTrip()
        {
            Transform transform = Transform.CreateRotationAtPoint(XYZ.BasisZ, 0.5, new XYZ(1, 1, 0));
            Transform back = TransformBuilder.ConvertFromDouble(TransformBuilder.ConvertToDouble(transform));

            Assert.True(back.AlmostEqual(transform));
            // A one-foot X translation appears as 304.8 in row 0, column 3, so the array holds the
            // offset in millimetres.
            Assert.Equal(304.8, TransformBuilder.ConvertToDouble(Transform.CreateTranslation(new XYZ(1, 0, 0)))[0, 3], 6);
        }

        [Fact]
        public void IntersectsLines()
        {
            Line a = Line.CreateBound(new XYZ(0, 0, 0), new XYZ(2, 2, 0));
            Line b = Line.CreateBound(new XYZ(0, 2, 0), new XYZ(2, 0, 0));
            // Line c has the same slope as a and is offset by 1, so the two never meet.
            Line c = Line.CreateBound(new XYZ(0, 1, 0), new XYZ(2, 3, 0));

            Assert.True(Util.Util.GetInterSection(a, b).IsAlmostEqualTo(new XYZ(1, 1, 0)));
            Assert.Null(Util.Util.GetInterSection(a, c));
        }

        [Fact]
        public void MetricVectorsCrossAndTripleInMetres()
        {
            mXYZ x = new mXYZ(2, 0, 0), y = new mXYZ(0, 3, 0);

            Assert.True(x.CrossProduct(y).ToXYZVector().IsAlmostEqualTo(new XYZ(0, 0, 6)));
            // The triple product is x·(y×z) = 2·3·4 = 24.
            Assert.Equal(24.0, x.TripleProduct(y, new mXYZ(0, 0, 4)), 9);
        }

        [Fact]
        public void ConvertsPowerAndFlowToHostUnits()
        {
            Assert.Equal(1 / 0.09290304, Util.Util.Watt2rvt(1.0), 9);
            Assert.Equal(230.0, Util.Util.rvt2Volts(Util.Util.Volts2rvt(230.0)), 9);
            // The two 3600 factors cancel, so 3600 in gives 1/0.028316846592, about 35.3147.
            Assert.Equal(3600.0 / 0.028316846592 / 3600.0, Util.Util.M3hToCFS(3600.0), 9);
        }

        [Fact]
        public void StringHelpers()
        {
            Assert.True("Pipe-110".Like("Pipe%"));
            Assert.True("PipeX110".Like("Pipe_110"));
            // The dot is matched literally, and the whole string must match, so the trailing x
            // fails.
            Assert.False("Pipe.110x".Like("Pipe.110"));
            Assert.Equal("a_b_c", Util.Util.ReplaceIllegalChars("a/b:c"));
            Assert.True(Util.Util.IllegalCharsPresent("a*b"));

            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // nl-NL uses a comma as its decimal separator.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("nl-NL");
            try
            {
                Assert.True(Util.Util.TryParse("-1.5", out double value));
                Assert.Equal(-1.5, value);
                Assert.False(Util.Util.TryParse("1,5e3", out _));
            }
            finally
            {
                // Restores the culture so later tests on this thread are not affected.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
