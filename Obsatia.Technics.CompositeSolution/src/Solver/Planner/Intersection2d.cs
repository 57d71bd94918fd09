/*
 * Finds where a main line meets a branch line after m_polarSlope takes the slope out of the main
 * direction, then puts the slope back into the result. GetIntersection fills IntersectionPoint and
 * returns false when the adjusted directions are parallel or the lines do not cross. On false the
 * point keeps its previous value, which is initially new Point().
 */
using Obsatia.Technics.Geometry;

namespace Obsatia.Technics.CompositeSolution.Solver.Planner
{
    public class Intersection2d
    {
        private Vector ZAxis = new Vector(0.0, 0.0, 1.0);

        private Point m_intersectionPoint = new Point();
        private bool m_toVertical;

        private InfiniteLine m_mainLine;
        private InfiniteLine m_branchLine;
        private PolarSlope m_polarSlope = new PolarSlope();

        public Intersection2d(InfiniteLine mainLine, InfiniteLine branchLine)
        {
            m_mainLine = mainLine;
            m_branchLine = branchLine;
        }

        public Point IntersectionPoint
        {
            get { return m_intersectionPoint; }
        }

        public bool GetIntersection()
        {
            Vector p = new Vector(m_mainLine.Direction);
            Vector q = new Vector(m_branchLine.Direction);
            m_polarSlope.RemoveSlope(ref p);
            // m_toVertical records whether the adjusted main direction lies along Z. In that case
            // the branch keeps its own slope and no Z correction follows.
            m_toVertical = p.IsparallelTo(ZAxis);

            if (!m_toVertical)
            {
                m_polarSlope.RemoveSlope(ref q);
            }

            if (p.IsparallelTo(q))
            {
                return false;
            }

            // The plane through the main line, spanned by p and q, contains the main line, and the
            // branch projects onto it as a parallel line. The crossing found is therefore the
            // point on the main line nearest the branch. The 10000 multiple only supplies a second
            // point for each line.
            Vector normal = p.CrossProduct(q);
            InfinitePlane plane = new InfinitePlane(m_mainLine.PointOnLine, normal);
            Point mainBeginOnPlane = plane.GetNearestPoint(m_mainLine.PointOnLine);
            Point mainEndOnPlane = plane.GetNearestPoint(m_mainLine.PointOnLine + p.MultiplyBy(10000.0));
            Point branchBeginOnPlane = plane.GetNearestPoint(m_branchLine.PointOnLine);
            Point branchEndOnPlane = plane.GetNearestPoint(m_branchLine.PointOnLine + q.MultiplyBy(10000.0));
            InfiniteLine mainOnPlane = new InfiniteLine(mainBeginOnPlane, mainEndOnPlane);
            InfiniteLine branchOnPlane = new InfiniteLine(branchBeginOnPlane, branchEndOnPlane);

            Point[] intersections = mainOnPlane.IntersectWith(branchOnPlane);
            if (intersections.Length == 0)
            {
                return false;
            }

            m_intersectionPoint = intersections[0];
            if (!m_toVertical)
            {
                // The Z difference between the original and the adjusted main direction is taken
                // as the slope.
                double slope = (m_mainLine.Direction - p).Z;
                if (System.Math.Abs(slope) > 0.0001)
                {
                    MoveIntersection(slope, m_mainLine.PointOnLine);
                }
            }

            return true;
        }

        private void MoveIntersection(double slope, Point startPoint)
        {
            // The shift is the slope times the unsigned distance from the main line's point. For
            // example, slope 0.02 at 5000 away raises the point by 100, on either side of the
            // start.
            Vector s = m_intersectionPoint - startPoint;
            Vector move = ZAxis.MultiplyBy(slope * s.Length);
            m_intersectionPoint += move;
        }
    }
}
