/*
 * Checks intersections and distances in the geometry library. The cases are a line with an
 * infinite plane, the nearest point on a line, a point beside a long segment, and lines against a
 * rectangular and a round segment. Coordinates are compared through the Near helpers imported
 * statically from TransformTests. The intersection methods return arrays, and the tests check both
 * the count and the order of the points.
 */
using System;
using Obsatia.Technics.Geometry;
using Xunit;
using static RalneFen.Tests.ObsatiaTechnicsGeometry.TransformTests;

namespace RalneFen.Tests.ObsatiaTechnicsGeometry
{
    public class IntersectionTests
    {
        [Fact]
        public void LineMeetsPlaneUnlessParallel()
        {
            // The plane passes through z 5 with a normal of length 2 along z.
            var plane = new InfinitePlane(new Point(0, 0, 5), new Vector(0, 0, 2));
            var hit = plane.IntersectionWithLine(new InfiniteLine(new Point(1, 2, 0), new Point(1, 2, 10)));
            Assert.Single(hit);
            Near(1, 2, 5, hit[0]);
            // A line along (1,1,0) is parallel to the plane, giving an empty array.
            Assert.Empty(plane.IntersectionWithLine(new InfiniteLine(new Point(0, 0, 0), new Vector(1, 1, 0))));
            // DistanceTo is signed. The point at z 0 is on the side opposite the normal and gives
            // -5, not -10, so the normal's length does not scale the result.
            Near(-5, plane.DistanceTo(new Point(7, 7, 0)));
        }

        [Fact]
        public void NearestPointOnLineIsTheFootOfThePerpendicular()
        {
            var line = new InfiniteLine(new Point(0, 0, 0), new Vector(1, 0, 0));
            // Projecting (5,3,0) onto the x axis drops its y part.
            Near(5, 0, 0, line.GetNearestPoint(new Point(5, 3, 0)));
        }

        [Fact]
        public void APointALittleBesideALongSegmentLiesOnIt()
        {
            var segment = new GeoSegment3d(0, 0, 0, 5000, 0, 0, "");
            // A point 0.1 off the middle of a segment 5000 long still counts as on it, so the
            // tolerance at this length is larger than 0.1.
            Assert.True(segment.Bevat(2500, 0.1, 0));
        }

        [Fact]
        public void RectangularSegmentIsHitOnlyOnItsSideFacesWithinItsLength()
        {
            // The box runs 1000 along x with (0,1,0) as its side direction. The hits at y ±50 show
            // that 100 is its extent along that direction.
            var box = new RectangularSegment(new Point(0, 0, 0), new Point(1000, 0, 0), new Vector(0, 1, 0), 100, 50);
            var hits = box.IntersectionWithLine(new InfiniteLine(new Point(500, -200, 0), new Vector(0, 1, 0)));
            // The line starts at y -200, yet the first hit is at +50, so the hits are not ordered
            // along the line's travel.
            Assert.Equal(2, hits.Length);
            Near(500, 50, 0, hits[0]);
            Near(500, -50, 0, hits[1]);
            // At x 1500 the line passes beyond the box's length, so nothing is returned.
            Assert.Empty(box.IntersectionWithLine(new InfiniteLine(new Point(1500, -200, 0), new Vector(0, 1, 0))));
        }

        [Fact]
        public void RoundSegmentGivesTheMantlePointOrNothingForAParallelLine()
        {
            var pipe = new RoundSegment(new Point(0, 0, 0), new Point(1000, 0, 0), 100);
            // This line crosses the mantle at z -50 and +50, but only the point at -50 is
            // returned, the one nearer the line's start at z -300.
            var hit = pipe.IntersectionWithLine(new InfiniteLine(new Point(500, 0, -300), new Vector(0, 0, 1)));
            Assert.Single(hit);
            Near(500, 0, -50, hit[0]);
            // A line parallel to the pipe axis gives an empty array.
            Assert.Empty(pipe.IntersectionWithLine(new InfiniteLine(new Point(0, 200, 0), new Vector(1, 0, 0))));
        }

        [Fact]
        public void RoundSegmentHitOfASkewLineLiesOnTheLineAndTheMantle()
        {
            var pipe = new RoundSegment(new Point(0, 0, 0), new Point(1000, 0, 0), 100);
            var hit = pipe.IntersectionWithLine(new InfiniteLine(new Point(0, 30, -300), new Vector(1, 0, 1)));
            Assert.Single(hit);
            // (260, 30, -40) is 260 steps along (1,0,1) from (0,30,-300), so it lies on the line.
            // It also lies on the mantle of radius 50, since 30² + 40² = 50².
            Near(260, 30, -40, hit[0]);
        }
    }
}
