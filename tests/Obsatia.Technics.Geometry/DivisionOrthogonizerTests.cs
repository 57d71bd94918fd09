/*
 * Tests how a segment is divided into standard lengths with couplings and branch zones, and how
 * the orthogonizer removes small slopes from vectors.
 */
using System;
using System.Linq;
using Obsatia.Technics.Geometry;
using Obsatia.Technics.Geometry.Division;
using Xunit;
using static RalneFen.Tests.ObsatiaTechnicsGeometry.TransformTests;

namespace RalneFen.Tests.ObsatiaTechnicsGeometry
{
    public class DivisionOrthogonizerTests
    {
        private static SegmentDivision Division(double length)
        {
            // Each joint costs 0.1, and no rest piece may be shorter than 1.
            var division = new SegmentDivision { Length = length, MinimalRestLength = 1, CouplingLength = 0.1 };
            division.AddStandardLength(3);
            division.AddStandardLength(6);
            return division;
        }

        /// <summary>
        /// Reads the pieces by index up to Count.
        /// </summary>
        private static double[] Pieces(SegmentDivision d) => Enumerable.Range(0, (int)d.Count).Select(i => d[i]).ToArray();

        [Fact]
        public void LongestStandardPieceFirstThenTheRest()
        {
            var division = Division(10);
            Assert.True(division.Optimize());
            // For length 10 the result is a 6 piece, then 10 - 6 - 0.1 = 3.9 for the rest.
            Assert.Equal(new[] { 6, 3.9 }, Pieces(division).Select(p => Math.Round(p, 6)));
        }

        [Fact]
        public void NoJointInsideABranchZoneAndNoRestBelowTheMinimum()
        {
            var division = Division(10);
            division.AddBranch(5, 7);
            Assert.True(division.Optimize());
            // A 6 piece would put the joint at 6, inside the 5 to 7 branch zone. So a 3 piece
            // comes first, and the rest is 10 - 3 - 0.1 = 6.9.
            Assert.Equal(new[] { 3, 6.9 }, Pieces(division).Select(p => Math.Round(p, 6)));

            var tooShort = Division(0.5);
            // 0.5 is below the minimal rest length of 1, so no division is made and Count stays 0.
            Assert.False(tooShort.Optimize());
            Assert.Equal(0, tooShort.Count);
        }

        [Fact]
        public void OrthogonizerLevelsASmallSlopeInEitherSense()
        {
            var orthogonizer = new Orthogonizer();
            var level = orthogonizer.RemoveSlope(new Vector(1000, 0, 10));
            Near(0, level.Z);
            // The length is kept, so the levelled vector is about 1000.05 long, not 1000.
            Near(Math.Sqrt(1000 * 1000 + 10 * 10), level.Length);

            var back = orthogonizer.RemoveSlope(new Vector(-1000, 0, -10));
            Near(0, back.Z);
            // Because the length is kept, X ends up past -1000.
            Assert.True(back.X < -1000);
        }

        [Fact]
        public void OrthogonizerSnapsNearMainDirectionAndLeavesSteepOnesAlone()
        {
            var orthogonizer = new Orthogonizer();
            // A vector that is nearly vertical is snapped onto Z.
            var up = orthogonizer.RemoveSlope(new Vector(10, 0, 1000));
            Near(0, up.X);
            Near(0, up.Y);
            // A slope of 100 in 1000 is neither levelled nor snapped, unlike 10 in 1000.
            var steep = orthogonizer.RemoveSlope(new Vector(1000, 0, 100));
            Near(1000, 0, 100, steep);
        }
    }
}
