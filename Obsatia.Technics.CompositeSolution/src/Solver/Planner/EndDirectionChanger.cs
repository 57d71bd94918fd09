/*
 * Produces candidate end directions and end width directions from the begin frame, one per option
 * number, and tests each against an optional orthogonality constraint. The caller sets the public
 * fields, reads EndDirectionOptionCount, and calls GetEndDirectionAngle for each option. When the
 * call returns true, the caller reads EndDirection and EndWidthDirection. Option 0 keeps the begin
 * frame, option 1 reverses it, and the remaining options rotate the begin direction by each branch
 * angle in both signs.
 */
using System;
using Obsatia.Technics.Geometry;
using Obsatia.Technics.Catalog;

namespace Obsatia.Technics.CompositeSolution.Solver.Planner
{
    internal class EndDirectionChanger
    {
        public Point BeginPoint;
        public Point EndPoint;

        public Vector BeginDirection;
        public Vector BeginWidthDirection;
        public BranchAngleCollection BranchAngles;

        public Vector EndDirection;
        public Vector EndWidthDirection;
        public bool Ortho;
        public Vector OrthoWidthDirection;
        public Vector OrthoHeightDirection;

        public bool GetEndDirectionAngle(int option)
        {
            int size = EndDirectionOptionCount();
            // Option numbers wrap around the count. With no branch angles the count is 1, so every
            // option keeps the begin frame.
            int sub = option % size;
            if (sub == 0)
            {
                EndDirection = new Vector(BeginDirection);
                EndWidthDirection = new Vector(BeginWidthDirection);
                return CheckOrtho();
            }

            if (sub == 1)
            {
                EndDirection = BeginDirection.MultiplyBy(-1.0);
                EndWidthDirection = BeginWidthDirection.MultiplyBy(-1.0);
                return CheckOrtho();
            }

            // The rotation axis is normal to the plane of the begin direction and the line from
            // BeginPoint to EndPoint. When these two are nearly in line, no such plane exists and
            // the option is rejected.
            Vector branchVector = EndPoint - BeginPoint;
            Vector crossProduct = BeginDirection.CrossProduct(branchVector);
            if (crossProduct.Length < 0.01)
            {
                return false;
            }

            int index = (sub - 2) % BranchAngles.Count;
            double angle = BranchAngles[index].angle;
            // Example with 2 branch angles: size is 6, options 2..3 use the positive angles and
            // 4..5 the negated ones.
            if ((sub - 2) / BranchAngles.Count == 1)
            {
                angle = -angle;
            }
            EndDirection = BeginDirection.RotateBy(angle, crossProduct);
            EndWidthDirection = Segment.NewWidthDirection(BeginDirection, BeginWidthDirection, EndDirection).GetNormal();

            return CheckOrtho();
        }

        private bool CheckOrtho()
        {
            return CheckOrtho(EndDirection);
        }

        public bool CheckOrtho(Vector endDirection)
        {
            // With Ortho set, an end direction passes when it is nearly perpendicular to
            // OrthoWidthDirection or to OrthoHeightDirection.
            if (!Ortho)
            {
                return true;
            }

            if (CheckOrthoWidthDirection(endDirection))
            {
                return true;
            }

            if (CheckOrthoHeightDirection(endDirection))
            {
                return true;
            }

            return false;
        }
        
        /// <summary>
        /// Works like CheckOrtho but accepts only the height case.
        /// </summary>
        public bool CheckOrthoHeight(Vector endDirection)
        {
            if (!Ortho)
            {
                return true;
            }

            if (CheckOrthoHeightDirection(endDirection))
            {
                return true;
            }

            return false;
        }
        
        private bool CheckOrthoWidthDirection(Vector endDirection)
        {
            double factor = endDirection.InProduct(OrthoWidthDirection);
            return SmallFactor(factor);
        }

        private bool CheckOrthoHeightDirection(Vector endDirection)
        {
            double factor = endDirection.InProduct(OrthoHeightDirection);
            return SmallFactor(factor);
        }

        private static bool SmallFactor(double factor)
        {
            // This is an absolute dot-product limit. For unit vectors, 0.01 allows about 0.57
            // degrees away from perpendicular.
            return Math.Abs(factor) < 0.01;
        }

        public int EndDirectionOptionCount()
        {
            if (BranchAngles.Count == 0)
            {
                return 1;
            }
            // For example, 3 branch angles give 8 options: same, reversed, three positive
            // rotations and three negative rotations.
            return 2 * BranchAngles.Count + 2;
        }
    }
}
