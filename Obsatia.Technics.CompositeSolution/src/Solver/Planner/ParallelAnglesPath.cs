/*
 * Supplies routing options for a path whose end direction points the same way as its begin
 * direction, and defers to the AnglesPath options otherwise. Each option number splits into a
 * route choice and an angle choice. The route is either a two-element route from
 * RouteAnglesParallelSlope or one of twelve four-element routes from RouteAnglesSlope. The chosen
 * branch angle, its sign and its place (begin or end) are applied to the route. The route's
 * vectors become the new path, and PathOption is set from whether the angle is orthogonal.
 */
using Obsatia.Technics.Geometry;

namespace Obsatia.Technics.CompositeSolution.Solver.Planner
{
    public class ParallelAnglesPath : AnglesPath
    {
        /// <summary>
        /// These fields are written by SetRouteOption and SetAngleOptionParallel and read while
        /// SetPath builds the route, so those two calls must come first.
        /// </summary>
        private bool m_twoElementOption = true;
        private bool m_angleAtBegin = true;
        private bool m_angleOrtho = true;
        private double m_angle;

        /// <summary>
        /// This count matches the twelve cases of InitFourElementRoute. RouteOptionCount adds one
        /// for the two-element route.
        /// </summary>
        private const int fourElementRouteCount = 12;
        private int m_fourElementRouteOption;
        /// <summary>
        /// Every InitRoute method sets these flags, and SetFourElementPath reads them to pick the
        /// vector order. The route must therefore be initialised before the path is built.
        /// </summary>
        private bool m_initRouteWithBeginDirectionParallel = true;
        private bool m_initRouteWithEndDirectionParallel = false;

        protected override int ComputeDerivedOptionCount()
        {
            // A codirectional begin and end use the options of this class; any other pair uses the
            // base class's AnglesCount. SetNextDerivedOption makes the same split.
            if (BeginParallelToEnd())
            {
                return ParallelAnglesCount();
            }
            return AnglesCount();
        }

        private bool BeginParallelToEnd()
        {
            return BeginDirection.IsCodirectionalTo(EndDirection);
        }

        protected override void SetNextDerivedOption(int option)
        {
            if (BeginParallelToEnd())
            {
                SetParallelPath(option);
            }
            else
            {
                SetAnglePath(option);
            }
        }

        // Option -> anglesoptions * routeoptions;
        private void SetParallelPath(int option)
        {
            // The route varies fastest. Example with 2 branch angles: option 47 gives route 8 and
            // angle option 3. SetAngleOptionParallel reads angle option 3 as the second angle,
            // negated, at the begin. Route 8 is the four-element route built by
            // InitRouteBeginMinX.
            int routeOption = option % RouteOptionCount();
            int angleOption = option / RouteOptionCount();

            SetRouteOption(routeOption);
            SetAngleOptionParallel(angleOption);
            SetPath();
        }

        private void SetPath()
        {
            if (m_twoElementOption)
            {
                SetTwoElementPath();
            }
            else
            {
                SetFourElementpath();
            }

            // PathOption follows the branch angle's IsOrthogonal, whether or not a valid path was
            // built.
            if (m_angleOrtho)
            {
                PathOption = PathOption.Ortho;
            }
            else
            {
                PathOption = PathOption.Oblique;
            }
        }

        private void SetTwoElementPath()
        {
            if (m_angleAtBegin)
            {
                SetTwoElementPathBegin();
            }
            else
            {
                SetTwoElementPathEnd();
            }
        }

        private void SetFourElementpath()
        {
            if (m_angleAtBegin)
            {
                SetFourElementPathAngleAtBegin();
            }
            else
            {
                SetFourElementPathAngleAtEnd();
            }
        }

        // Option -> (angles * route);
        private int ParallelAnglesCount()
        {
            // Each branch angle has 4 sub-options (two signs times begin or end) and 13 routes. So
            // 2 angles give 104 options, and an empty table gives none.
            return BranchAngles.Count * AngleSubOptionCount() * RouteOptionCount();
        }

        private int RouteOptionCount()
        {
            return 1 + fourElementRouteCount;
        }

        private void SetRouteOption(int routeOption)
        {
            // Route 0 is the two-element path; routes 1 to 12 map to four-element routes 0 to 11.
            // The value -1 stored for route 0 is not read on that branch.
            m_twoElementOption = routeOption == 0;
            m_fourElementRouteOption = routeOption - 1;
        }

        private int AngleSubOptionCount()
        {
            return 4;
        }

        private void SetAngleOptionParallel(int angleOption)
        {
            // An empty table would make the integer modulo below throw a DivideByZeroException.
            if (BranchAngles.Count == 0)
            {
                ValidPath = false;
                return;
            }
            // The angle index varies fastest, then the sign, then the place. With 3 angles: angle
            // options 0 to 2 are positive at begin, 3 to 5 negative at begin, 6 to 8 positive at
            // end, and 9 to 11 negative at end.
            int subOption = angleOption % BranchAngles.Count;
            int angleSubOption = angleOption / BranchAngles.Count;
            int angleSignOption = angleSubOption % 2;
            int angleRouteOption = angleSubOption / 2;
            AngleZaagInsteekMaat zaagInsteekAngle = BranchAngles[subOption];
            m_angle = zaagInsteekAngle.angle;
            m_angleOrtho = zaagInsteekAngle.IsOrthogonal();
            if (angleSignOption == 1)
            {
                m_angle *= -1.0;
            }

            m_angleAtBegin = angleRouteOption == 0;
        }

        private void SetTwoElementPathBegin()
        {
            ResetPath();
            RouteAnglesParallelSlope route = new RouteAnglesParallelSlope(new Point(Begin), new Point(End),
                new Vector(BeginDirection), Slope, SlopeMode);

            // SetAngle reports whether the route can take the angle, and only then are the route's
            // vectors used for the path.
            ValidPath = route.SetAngle(m_angle);
            if (ValidPath)
            {
                Vector[] vectors = new Vector[2];
                vectors[0] = new Vector(route.BeginVector);
                vectors[1] = new Vector(route.EndVector);
                SetNewPath(vectors);
            }
        }

        private void SetTwoElementPathEnd()
        {
            ResetPath();
            RouteAnglesParallelSlope route = new RouteAnglesParallelSlope(new Point(Begin), new Point(End),
                new Vector(BeginDirection), Slope, SlopeMode);

            ValidPath = route.SetAngle(m_angle);
            if (ValidPath)
            {
                Vector[] vectors = new Vector[2];
                // Same route as SetTwoElementPathBegin, with its two vectors in reverse order. The
                // total displacement is unchanged because only the order differs.
                vectors[0] = new Vector(route.EndVector);
                vectors[1] = new Vector(route.BeginVector);
                SetNewPath(vectors);
            }
        }

        private void SetFourElementPathAngleAtBegin()
        {
            ResetPath();
            // InitFourElementRoute must run before SetFourElementPath because it sets the flags
            // that choose the vector order.
            RouteAnglesSlope route = InitFourElementRoute();

            ValidPath = route.SetAngleBegin(m_angle);
            if (ValidPath)
            {
                SetFourElementPath(route);
            }
        }

        private void SetFourElementPath(RouteAnglesSlope routeAngles)
        {
            Vector[] vectors;
            // For a route that takes BeginDirection, its begin vector is halved and placed at both
            // ends, with the middle and end vectors between them. For a route that takes
            // EndDirection, the end vector is split the same way. Splitting and reordering keep
            // the sum of the vectors equal to the route's own sum.
            if (m_initRouteWithBeginDirectionParallel)
            {
                vectors = new Vector[4];
                vectors[0] = new Vector(routeAngles.BeginVector).MultiplyBy(0.5);
                vectors[1] = new Vector(routeAngles.MiddleVector);
                vectors[2] = new Vector(routeAngles.EndVector);
                vectors[3] = new Vector(routeAngles.BeginVector).MultiplyBy(0.5);
            }
            else if (m_initRouteWithEndDirectionParallel)
            {
                vectors = new Vector[4];
                vectors[0] = new Vector(routeAngles.EndVector).MultiplyBy(0.5);
                vectors[1] = new Vector(routeAngles.BeginVector);
                vectors[2] = new Vector(routeAngles.MiddleVector);
                vectors[3] = new Vector(routeAngles.EndVector).MultiplyBy(0.5);
            }
            else
            {
                ValidPath = false;
                return;
            }
            SetNewPath(vectors);
        }

        private void SetFourElementPathAngleAtEnd()
        {
            ResetPath();
            RouteAnglesSlope route = InitFourElementRoute();

            // Same as SetFourElementPathAngleAtBegin, except that the angle is applied through
            // SetAngleEnd.
            ValidPath = route.SetAngleEnd(m_angle);
            if (ValidPath)
            {
                SetFourElementPath(route);
            }
        }

        private RouteAnglesSlope InitFourElementRoute()
        {
            // Cases 0 to 5 pass a signed axis (+X, -X, +Y, -Y, +Z, -Z in that order) as
            // RouteAnglesSlope's first direction and EndDirection as its second. Cases 6 to 11
            // pass BeginDirection first and the same axes second. Any other value falls back to
            // case 6.
            switch (m_fourElementRouteOption)
            {
                case 0: return InitRouteXEnd();
                case 1: return InitRouteMinXEnd();
                case 2: return InitRouteYEnd();
                case 3: return InitRouteMinYEnd();
                case 4: return InitRouteZEnd();
                case 5: return InitRouteMinZEnd();
                case 6: return InitRouteBeginX();
                case 7: return InitRouteBeginMinX();
                case 8: return InitRouteBeginY();
                case 9: return InitRouteBeginMinY();
                case 10: return InitRouteBeginZ();
                case 11: return InitRouteBeginMinZ();
                default: return InitRouteBeginX();
            }
        }

        /// <summary>
        /// Each InitRoute method sets exactly one of the two flags. The six that take EndDirection
        /// set the end flag; the six that take BeginDirection set the begin flag.
        /// </summary>
        private RouteAnglesSlope InitRouteXEnd()
        {
            m_initRouteWithBeginDirectionParallel = false;
            m_initRouteWithEndDirectionParallel = true;
            return new RouteAnglesSlope(new Point(Begin), new Point(End),
                new Vector(1.0, 0.0, 0.0), new Vector(EndDirection), Slope, SlopeMode);
        }

        private RouteAnglesSlope InitRouteMinXEnd()
        {
            m_initRouteWithBeginDirectionParallel = false;
            m_initRouteWithEndDirectionParallel = true;
            return new RouteAnglesSlope(new Point(Begin), new Point(End),
                new Vector(-1.0, 0.0, 0.0), new Vector(EndDirection), Slope, SlopeMode);
        }

        private RouteAnglesSlope InitRouteYEnd()
        {
            m_initRouteWithBeginDirectionParallel = false;
            m_initRouteWithEndDirectionParallel = true;
            return new RouteAnglesSlope(new Point(Begin), new Point(End),
                new Vector(0.0, 1.0, 0.0), new Vector(EndDirection), Slope, SlopeMode);
        }
        private RouteAnglesSlope InitRouteMinYEnd()
        {
            m_initRouteWithBeginDirectionParallel = false;
            m_initRouteWithEndDirectionParallel = true;
            return new RouteAnglesSlope(new Point(Begin), new Point(End),
                new Vector(0.0, -1.0, 0.0), new Vector(EndDirection), Slope, SlopeMode);
        }

        private RouteAnglesSlope InitRouteZEnd()
        {
            m_initRouteWithBeginDirectionParallel = false;
            m_initRouteWithEndDirectionParallel = true;
            return new RouteAnglesSlope(new Point(Begin), new Point(End),
                new Vector(0.0, 0.0, 1.0), new Vector(EndDirection), Slope, SlopeMode);
        }

        private RouteAnglesSlope InitRouteMinZEnd()
        {
            m_initRouteWithBeginDirectionParallel = false;
            m_initRouteWithEndDirectionParallel = true;
            return new RouteAnglesSlope(new Point(Begin), new Point(End),
                new Vector(0.0, 0.0, -1.0), new Vector(EndDirection), Slope, SlopeMode);
        }

        /// <summary>
        /// Besides route 6, this method also serves any route option outside 0 to 11.
        /// </summary>
        private RouteAnglesSlope InitRouteBeginX()
        {
            m_initRouteWithBeginDirectionParallel = true;
            m_initRouteWithEndDirectionParallel = false;
            return new RouteAnglesSlope(new Point(Begin), new Point(End),
                new Vector(BeginDirection), new Vector(1.0, 0.0, 0.0), Slope, SlopeMode);
        }

        private RouteAnglesSlope InitRouteBeginMinX()
        {
            m_initRouteWithBeginDirectionParallel = true;
            m_initRouteWithEndDirectionParallel = false;
            return new RouteAnglesSlope(new Point(Begin), new Point(End),
                new Vector(BeginDirection), new Vector(-1.0, 0.0, 0.0), Slope, SlopeMode);
        }

        private RouteAnglesSlope InitRouteBeginY()
        {
            m_initRouteWithBeginDirectionParallel = true;
            m_initRouteWithEndDirectionParallel = false;
            return new RouteAnglesSlope(new Point(Begin), new Point(End),
                new Vector(BeginDirection), new Vector(0.0, 1.0, 0.0), Slope, SlopeMode);
        }

        private RouteAnglesSlope InitRouteBeginMinY()
        {
            m_initRouteWithBeginDirectionParallel = true;
            m_initRouteWithEndDirectionParallel = false;
            return new RouteAnglesSlope(new Point(Begin), new Point(End),
                new Vector(BeginDirection), new Vector(0.0, -1.0, 0.0), Slope, SlopeMode);
        }

        private RouteAnglesSlope InitRouteBeginZ()
        {
            m_initRouteWithBeginDirectionParallel = true;
            m_initRouteWithEndDirectionParallel = false;
            return new RouteAnglesSlope(new Point(Begin), new Point(End),
                new Vector(BeginDirection), new Vector(0.0, 0.0, 1.0), Slope, SlopeMode);
        }

        private RouteAnglesSlope InitRouteBeginMinZ()
        {
            m_initRouteWithBeginDirectionParallel = true;
            m_initRouteWithEndDirectionParallel = false;
            return new RouteAnglesSlope(new Point(Begin), new Point(End),
                new Vector(BeginDirection), new Vector(0.0, 0.0, -1.0), Slope, SlopeMode);
        }

    }
}
