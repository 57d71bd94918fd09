/*
 * Decides whether a duct cross-section can be carried along a path from a start orientation to a
 * required end orientation. The caller sets the start frame (Direction, WidthDirection), the end
 * frame (EndDirection, EndWidthDirection) and one of the two flags, then calls CheckRotation with
 * the path points. A first or last segment that is oblique to both axes of its frame is rejected.
 * Otherwise WidthDirection is rotated along the chain of segment directions and compared with
 * EndWidthDirection.
 */
using Obsatia.Technics.Geometry;

namespace Obsatia.Technics.CompositeSolution.Solver.Planner
{
    public class DuctRotation
    {
        /// <summary>
        /// The start frame defaults to +X travel with +Y width. Both end vectors default to zero,
        /// and a zero EndWidthDirection makes CheckRotation accept any path.
        /// </summary>
        private Vector m_direction = new Vector(1.0, 0.0, 0.0);
        private Vector m_widthDirection = new Vector(0.0, 1.0, 0.0);
        private Vector m_endDirection = new Vector(0.0, 0.0, 0.0);
        private Vector m_endWidthDirection = new Vector(0.0, 0.0, 0.0);

        public Vector Direction
        {
            get { return m_direction; }
            set { m_direction = value; }
        }

        public Vector WidthDirection
        {
            get { return m_widthDirection; }
            set { m_widthDirection = value; }
        }

        public Vector EndDirection
        {
            get { return m_endDirection; }
            set { m_endDirection = value; }
        }

        /// <summary>
        /// Either flag turns the check in CheckRotation on; with both false it accepts every path.
        /// The final comparison is the same whichever of the two flags is set.
        /// </summary>
        private bool m_endWidthDirectionParallel = false;
        public bool EndWidthDirectionParallel
        {
            get { return m_endWidthDirectionParallel; }
            set { m_endWidthDirectionParallel = value; }
        }

        private bool m_endWidthDirectionOrtho = false;
        public bool EndWidthDirectionOrtho
        {
            get { return m_endWidthDirectionOrtho; }
            set { m_endWidthDirectionOrtho = value; }
        }

        public Vector EndWidthDirection
        {
            get { return m_endWidthDirection; }
            set { m_endWidthDirection = value; }
        }

        public bool CheckRotation(PointCollection path)
        {
            if (!m_endWidthDirectionParallel && !m_endWidthDirectionOrtho)
            {
                return true;
            }

            if (m_endWidthDirection.Length < Tolerance.EqualParam)
            {
                return true;
            }

            if (path.Count == 0)
            {
                return true;
            }

            VectorCollection vectors = new VectorCollection();

            // The chain starts with the start direction, so the rotation also covers the turn from
            // it into the first segment. Segments of 0.01 or shorter are left out of the chain and
            // also escape the first-segment and last-segment tests below.
            Vector vector1 = m_direction.GetNormal().MultiplyBy(1000.0);
            vectors.Add(new Vector(vector1.ToArray()));
            Point beginPoint = path[0];
            for (int i = 1; i < path.Count; ++i)
            {
                vector1 = path[i] - beginPoint;
                beginPoint = path[i];
                if (vector1.Length > 0.01)
                {
                    vector1 = vector1.GetNormal().MultiplyBy(1000.0);
                    vectors.Add(new Vector(vector1.ToArray()));

                    // The first segment is rejected when it is not along Direction and has a real
                    // component on both the width axis and the height axis (Direction ×
                    // WidthDirection). Example: with Direction (1,0,0) and WidthDirection (0,1,0),
                    // a first segment toward (1,1,0) has no height component and passes, while one
                    // toward (1,1,1) fails.
                    if (i == 1 && !vector1.IsparallelTo(m_direction)
                        && System.Math.Abs(vector1.InProduct(m_widthDirection)) > Tolerance.EqualParam
                        && System.Math.Abs(vector1.InProduct(m_direction.CrossProduct(m_widthDirection))) > Tolerance.EqualParam)
                    {
                        return false;
                    }

                    // The last segment gets the same test against the end frame.
                    if (i == path.Count - 1 && !vector1.IsparallelTo(m_endDirection)
                        && System.Math.Abs(vector1.InProduct(m_endWidthDirection)) > Tolerance.EqualParam
                        && System.Math.Abs(vector1.InProduct(m_endDirection.CrossProduct(m_endWidthDirection))) > Tolerance.EqualParam)
                    {
                        return false;
                    }
                }
            }

            if (vectors.Count == 0)
            {
                return true;
            }
            else
            {
                // EndDirection is appended only when the last kept vector does not already point
                // the same way, so the rotation includes a final turn into the end direction.
                if (!m_endDirection.IsCodirectionalTo(new Vector(vectors[vectors.Count - 1].ToArray())))
                {
                    vectors.Add(new Vector(m_endDirection.ToArray()));
                }
            }

            Matrix matrix3d = vectors.Rotation();
            Vector vector = new Vector(m_widthDirection);
            vector.TransformBy(matrix3d);
            // The result is false only when the rotated width is not parallel to EndWidthDirection
            // and their dot product is within Tolerance.EqualParam, that is when the two are
            // nearly perpendicular.
            return m_endWidthDirection.IsparallelTo(vector) || System.Math.Abs(m_endWidthDirection.InProduct(vector)) > Tolerance.EqualParam;
        }

    }
}
