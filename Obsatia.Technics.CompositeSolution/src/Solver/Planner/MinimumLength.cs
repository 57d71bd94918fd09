/*
 * Checks that every straight run of a path is long enough for the fittings at the bends on its two
 * ends. The caller fills the begin data, the end data and the branch angle table, then calls
 * CheckMinimumDistance. That method walks the points, sums collinear segments into one run, and at
 * each bend passes the run and the angles at both its ends to CheckDistance. The runs before the
 * first point and after the last start from BeginLength and EndLength, minus any overlap found by
 * ClipLength.
 */
using Obsatia.Technics.Geometry;
using System;

namespace Obsatia.Technics.CompositeSolution.Solver.Planner
{
    public class MinimumLength
    {
        public Point Begin;
        public Vector BeginDirection;
        public double BeginLength;

        public Vector EndDirection;
        public bool EndDirectionOrtho;
        public Point End;
        public double EndLength;

        public BranchAngleCollection BranchAngles;
        public bool FreeBranchAngle;

        public bool CheckMinimumDistance(PointCollection path)
        {
            // Fewer than two points give no segment to measure.
            if (path.Count < 2)
            {
                return true;
            }
            Vector beginDirection = BeginDirection;
            Point beginPoint = path[0];
            // The first run starts with BeginLength, reduced when path[0] lies behind Begin.
            // beginAngle starts at 0, so the first bend is checked only for its own fitting.
            double beginLength = ClipLength(Begin, beginPoint, BeginDirection, BeginLength);
            double beginAngle = 0.0;
            double endAngle = 0.0;
            for (int i = 1; i < path.Count; ++i)
            {
                Point endPoint = path[i];
                Vector endDirection = endPoint - beginPoint;
                endAngle = endDirection.GetAngleTo(beginDirection);
                // A turn larger than 0.01 radians closes the current run and starts a new one;
                // smaller turns extend it.
                if (Math.Abs(endAngle) > 0.01)
                {
                    if (!CheckDistance(beginAngle, endAngle, beginLength))
                    {
                        return false;
                    }
                    beginLength = endDirection.Length;
                    beginAngle = endAngle;
                }
                else
                {
                    beginLength += endDirection.Length;
                }

                beginPoint = endPoint;
                beginDirection = endDirection;
            }

            // With no usable EndDirection, or with EndDirectionOrtho set, the last run is checked
            // only for the fitting at its last bend.
            if (EndDirection.Length < 0.01 || EndDirectionOrtho)
            {
                return CheckDistance(beginAngle, 0.0, beginLength);
            }

            endAngle = EndDirection.GetAngleTo(beginDirection);
            // When the last segment continues straight into EndDirection, the end leg joins the
            // last run instead of forming a run of its own.
            if (Math.Abs(endAngle) < 0.01)
            {
                return CheckDistance(beginAngle, endAngle, beginLength + EndLength);
            }

            if (!CheckDistance(beginAngle, endAngle, beginLength))
            {
                return false;
            }

            // After the turn into EndDirection, the final run is EndLength. It is reduced by the
            // distance back to End when the last point already lies past End along EndDirection.
            beginLength = ClipLength(beginPoint, End, EndDirection, EndLength);
            beginAngle = endAngle;
            return CheckDistance(beginAngle, 0.0, beginLength);
        }

        private double ClipLength(Point beginPoint, Point endPoint, Vector beginDirection, double length)
        {
            Vector direction = endPoint - beginPoint;
            if (direction.Length > 0.01)
            {
                double angle = direction.GetAngleTo(beginDirection);
                // An angle that rounds to 3.14 means endPoint lies behind beginPoint, against the
                // direction, so the overlap is removed. Example: BeginLength 300 with path[0] 100
                // behind Begin leaves 200.
                if (Math.Round(angle, 2) == 3.14)
                {
                    length -= direction.Length;
                }
            }
            return length;
        }

        private bool CheckDistance(double beginAngle, double endAngle, double length)
        {
            // Angles that round to 0.00 or 3.14 are straight or reversed and need no fitting on
            // that side.
            bool checkBegin = !(Math.Round(beginAngle, 2) == 0.0 || Math.Round(beginAngle, 2) == 3.14);
            bool checkEnd = !(Math.Round(endAngle, 2) == 0.0 || Math.Round(endAngle, 2) == 3.14);
            if (!checkBegin && !checkEnd)
            {
                return true;
            }

            double zaagMaatBegin = 0.0;
            double zaagMaatEnd = 0.0;
            double insteekMaatBegin = 0.0;
            double insteekMaatEnd = 0.0;

            if (checkBegin)
            {
                // The bend at the start of a run uses the End values of its table entry, and the
                // bend at its end uses the Begin values. An exact match wins. FindBiggerAngle is
                // used only when FreeBranchAngle is set. An angle with no entry adds nothing.
                if (BranchAngles.ContainsAngle(beginAngle))
                {
                    AngleZaagInsteekMaat beginAngleMaat = BranchAngles.FindAngle(beginAngle);
                    zaagMaatEnd = beginAngleMaat.zaagMaatEnd;
                    insteekMaatEnd = beginAngleMaat.insteekMaatEnd;
                }
                else if (FreeBranchAngle && BranchAngles.ContainsBiggerAngle(beginAngle))
                {
                    AngleZaagInsteekMaat beginAngleMaat = BranchAngles.FindBiggerAngle(beginAngle);
                    zaagMaatEnd = beginAngleMaat.zaagMaatEnd;
                    insteekMaatEnd = beginAngleMaat.insteekMaatEnd;
                }
            }

            if (checkEnd)
            {
                if (BranchAngles.ContainsAngle(endAngle))
                {
                    AngleZaagInsteekMaat endAngleMaat = BranchAngles.FindAngle(endAngle);
                    zaagMaatBegin = endAngleMaat.zaagMaatBegin;
                    insteekMaatBegin = endAngleMaat.insteekMaatBegin;
                }
                else if (FreeBranchAngle && BranchAngles.ContainsBiggerAngle(endAngle))
                {
                    AngleZaagInsteekMaat endAngleMaat = BranchAngles.FindBiggerAngle(endAngle);
                    zaagMaatBegin = endAngleMaat.zaagMaatBegin;
                    insteekMaatBegin = endAngleMaat.insteekMaatBegin;
                }

            }
            // Example: a run of 250 with zaagMaatEnd 50 and insteekMaatEnd 40 at its start, and
            // zaagMaatBegin 60 and insteekMaatBegin 30 at its end, needs 180 and passes. Both
            // sides are rounded to two decimals before they are compared.
            return Math.Round(length, 2) >= Math.Round(zaagMaatEnd + insteekMaatEnd + zaagMaatBegin + insteekMaatBegin, 2);
        }
    }
}
