/*
 * Tests how a cylinder and a tee answer containment and where a branch lands on them, using the
 * shared Near helper.
 */
using System;
using Obsatia.Technics.Geometry;
using Obsatia.Technics.Geometry.Part;
using Obsatia.Technics.Geometry.Topology._3d;
using Xunit;
using static RalneFen.Tests.ObsatiaTechnicsGeometry.TransformTests;

namespace RalneFen.Tests.ObsatiaTechnicsGeometry
{
    public class BranchSpaceTests
    {
        [Fact]
        public void BranchOnAPipeLandsOnTheMantleWhereTheBranchLeavesIt()
        {
            var transform = new Matrix();
            transform.Translate(500, 0, 0);
            // Diameter 100, length 1000, centred at x 500: the axis runs from 0 to 1000 with
            // radius 50, so z 49 is inside and x 1010 is past the end.
            var pipe = new GeoCylinder(transform, 100, 1000);
            Assert.True(pipe.Contains(new Point(990, 0, 49)));
            Assert.False(pipe.Contains(new Point(1010, 0, 0)));
            // Starting from z 200 and moving along +Z, the point meets the mantle at z 50.
            Near(300, 0, 50, pipe.GetNearestSurfacePoint(new Point(300, 0, 200), new Vector(0, 0, 1)));
            // At a mantle point the direction is the outward normal, here +Z.
            Near(0, 0, 1, pipe.GetNearestSurfaceDirection(new Point(300, 0, 50)));
            // Beyond the end, the axis point is clamped to x 1000 and the y offset is dropped.
            Near(1000, 0, 0, pipe.GetNearestAxisPoint(new Point(1200, 10, 0)));
        }

        [Fact]
        public void TeeBranchTakesTheNearestArm()
        {
            // Run along X (diameter 100), branch along +Y (diameter 50), arms 200 long from the centre.
            var tee = new Tee(new Point(-200, 0, 0), new Vector(-1, 0, 0), 200, 100,
                              new Point(200, 0, 0), new Vector(1, 0, 0), 200, 100,
                              new Point(0, 200, 0), new Vector(0, 1, 0), 200, 50);
            // The branch has radius 25, so z 20 lies inside and z 40 outside.
            Assert.True(tee.Contains(new Point(0, 150, 20)));
            Assert.False(tee.Contains(new Point(0, 150, 40)));
            // x 100 lies on the run arm, so the branch lands on that arm's mantle at radius 50 and
            // reports the run's diameter of 100.
            tee.ComputeBranch(new Point(100, 0, 80), new Vector(0, 0, 1));
            Near(100, 0, 50, tee.BranchPosition);
            Near(100, 0, 0, tee.AxisPoint);
            Near(100, tee.DiameterAtBranch);
            Near(1, Math.Abs(tee.MainDirection.X));
        }
    }
}
