/*
 * Tests route solvers that split the offset between a start point and an end point into legs. Each
 * solver is given start and end directions, a slope and a slope mode, and factor setters then fix
 * some of the legs. A setter returns false when the remaining legs cannot reach the end point.
 */
using System;
using Obsatia.Technics.Geometry;
using Xunit;
using static RalneFen.Tests.ObsatiaTechnicsGeometry.TransformTests;

namespace RalneFen.Tests.ObsatiaTechnicsGeometry
{
    public class RouteTests
    {
        /// <summary>
        /// Every route starts at the origin heading +X and ends heading -Y.
        /// </summary>
        private static RouteABCDESlope Route(double x, double y, double z, double slope, SlopeMode mode) =>
            new RouteABCDESlope(new Point(0, 0, 0), new Point(x, y, z), new Vector(1, 0, 0), new Vector(0, -1, 0), slope, mode);

        [Fact]
        public void SlopedOrthogonalRouteReachesTheEndPoint()
        {
            // The legs sum to the end point: (1000,0,10) + (0,500,5) + (0,0,-15) = (1000,500,0).
            // The horizontal legs rise by 0.01 of their length, and the vertical leg takes that
            // rise back.
            var route = Route(1000, 500, 0, 0.01, SlopeMode.Before);
            Assert.True(route.SetBeginEndFactor(0, 0));
            Near(1000, 0, 10, route.OrthoXVector);
            Near(0, 500, 5, route.OrthoYVector);
            Near(0, 0, -15, route.OrthoZVector);
        }

        [Fact]
        public void AfterModeAddsTheSlopeAndAdaptModeFitsItToTheHeight()
        {
            var after = Route(1000, 500, 0, 0.01, SlopeMode.After);
            Assert.True(after.SetBeginEndFactor(0, 0));
            Near(1000, 0, 10, after.OrthoXVector);
            Near(0, 0, 0, after.OrthoZVector);

            // Adapt replaces the given slope: a drop of 30 over 1000 + 500 horizontal gives -0.02,
            // so the two horizontal legs drop 20 and 10.
            var adapt = Route(1000, 500, -30, -0.01, SlopeMode.Adapt);
            Assert.True(adapt.SetBeginEndFactor(0, 0));
            Near(-0.02, adapt.Slope);
            Near(1000, 0, -20, adapt.OrthoXVector);
            Near(0, 500, -10, adapt.OrthoYVector);
        }

        [Fact]
        public void TwoFixedFactorsLeaveThreeLegsOrFailWhenDependent()
        {
            var route = Route(1000, 500, 300, 0, SlopeMode.Before);
            // X and Y fixed at zero: begin (X), vertical and end (-Y) legs take the offset.
            Assert.True(route.SetXYFactor(0, 0));
            // With zero slope, each leg carries one axis of the offset.
            Near(1000, 0, 0, route.BeginVector);
            Near(0, 0, 300, route.OrthoZVector);
            Near(0, 500, 0, route.EndVector);
            // Begin and X legs are both along X, so begin, X and Z cannot reach a Y offset.
            Assert.False(route.SetEndYFactor(0, 0));
        }

        [Fact]
        public void AnglesRouteBendsByTheGivenAngle()
        {
            var route = new RouteAnglesSlope(new Point(0, 0, 0), new Point(1000, 500, 300), new Vector(1, 0, 0), new Vector(0, 0, 1), 0, SlopeMode.Before);
            // The begin leg and the middle leg meet at 45 degrees, while all three legs still sum
            // to the offset.
            Assert.True(route.SetAngleBegin(Math.PI / 4));
            var sum = route.BeginVector + route.MiddleVector + route.EndVector;
            Near(1000, 500, 300, sum);
            Near(Math.PI / 4, route.BeginVector.GetAngleTo(route.MiddleVector));
        }

        [Fact]
        public void ParallelRouteTurnsOnceAtTheAngleOrSquareAtRightAngles()
        {
            var route = new RouteAnglesParallelSlope(new Point(0, 0, 0), new Point(1000, 500, 0), new Vector(1, 0, 0), 0, SlopeMode.Before);
            // At 45 degrees the diagonal leg covers 500 in X for the 500 in Y, leaving 500 for the
            // begin leg; at 90 degrees the turn is square.
            Assert.True(route.SetAngle(Math.PI / 4));
            Near(500, 0, 0, route.BeginVector);
            Near(500, 500, 0, route.EndVector);
            Assert.True(route.SetAngle(Math.PI / 2));
            Near(1000, 0, 0, route.BeginVector);
            Near(0, 500, 0, route.EndVector);
            // At 0.001 rad the diagonal would need about 500000 in X to gain 500 in Y, far more
            // than the 1000 available.
            Assert.False(route.SetAngle(0.001));
        }
    }
}
