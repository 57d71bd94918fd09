/*
 * Enumerates the route options for a path with two bends, one option at a time. The option count
 * is the number of branch angles times four. Each option index picks a branch angle, a sign for
 * it, and whether it is fixed at the begin or the end. For the chosen option, a RouteAnglesSlope
 * is built from the path's begin and end points, directions, Slope and SlopeMode. If that route
 * succeeds, its begin, middle and end vectors become the new path; otherwise ValidPath stays
 * false.
 */
using Obsatia.Technics.Geometry;

namespace Obsatia.Technics.CompositeSolution.Solver.Planner
{
    public class AnglesPath : SimplePath
    {
        protected override int ComputeDerivedOptionCount()
        {
            return AnglesCount();
        }

        protected int AnglesCount()
        {
            // There are four sub-options per angle: two signs times two ends. For example, 3
            // angles give 12 options, numbered 0 to 11.
            return BranchAngles.Count * SubOptionCount();
        }

        protected override void SetNextDerivedOption(int option)
        {
            SetAnglePath(option);
        }

        int SubOptionCount()
        {
            return 4;
        }

        protected void SetAnglePath(int angleOption)
        {
            // An empty angle list marks the path invalid, and returning here also avoids a
            // division by zero below.
            if (BranchAngles.Count == 0)
            {
                ValidPath = false;
                return;
            }
            // The option index is decoded in the order angle, sign, end. Example with 3 angles and
            // option 10: anglei = 1, anglesOption = 3, angleAdd = 1 (negated), beginEndOption = 1
            // (end). Because options stay below 4 × Count, beginEndOption is only 0 or 1.
            int anglei = angleOption % BranchAngles.Count;
            int anglesOption = angleOption / BranchAngles.Count;
            int angleAdd = anglesOption % 2;
            int beginEndOption = anglesOption / 2;
            var angleZaagInsteekMaat = BranchAngles[anglei];
            double angle = angleZaagInsteekMaat.angle;
            // PathOption is taken from the angle entry before the sign is applied, so a negated
            // angle keeps the same Ortho or Oblique class.
            if (angleZaagInsteekMaat.IsOrthogonal())
            {
                PathOption = PathOption.Ortho;
            }
            else
            {
                PathOption = PathOption.Oblique;
            }
            if (angleAdd == 1)
            {
                angle = -angle;
            }
            if (beginEndOption == 0)
            {
                SetAngleBegin(angle);
            }
            else
            {
                SetAngleEnd(angle);
            }
        }

        void SetAngleBegin(double angle)
        {
            // The path is reset before every attempt, so a failed option leaves no vectors from an
            // earlier option.
            ResetPath();
            RouteAnglesSlope pathMover = new RouteAnglesSlope(new Geometry.Point(Begin), new Geometry.Point(End),
                new Geometry.Vector(BeginDirection), new Geometry.Vector(EndDirection), Slope, SlopeMode);
            ValidPath = pathMover.SetAngleBegin(angle);
            if (ValidPath)
            {
                Vector[] v = new Vector[]
                {
                        new Vector(pathMover.BeginVector),
                        new Vector(pathMover.MiddleVector),
                        new Vector(pathMover.EndVector)
                };
                SetNewPath(v);
            }
        }

        void SetAngleEnd(double angle)
        {
            ResetPath();
            RouteAnglesSlope pathMover = new RouteAnglesSlope(new Geometry.Point(Begin), new Geometry.Point(End),
                new Geometry.Vector(BeginDirection), new Geometry.Vector(EndDirection), Slope, SlopeMode);
            // This mirrors SetAngleBegin except that the angle is fixed at the end point.
            ValidPath = pathMover.SetAngleEnd(angle);
            if (ValidPath)
            {
                Vector[] v = new Vector[]
                {
                        new Vector(pathMover.BeginVector),
                        new Vector(pathMover.MiddleVector),
                        new Vector(pathMover.EndVector)
                };
                SetNewPath(v);
            }
        }
    }
}
