/*
 * Filters out candidate paths that repeat one already accepted since the last Reset.
 * CheckDifferent compares the candidate point by point with every stored path, and stores it only
 * when none matches.
 */
using Obsatia.Technics.Geometry;

namespace Obsatia.Technics.CompositeSolution.Solver.Planner
{
    public class DuplicateOption
    {
        private PathCollection m_paths = new PathCollection();
        private PointCollection m_path;

        public void Reset()
        {
            m_paths.Clear();
        }

        public bool CheckDifferent(PointCollection path)
        {
            // Different reads the candidate from this field, so it must be set before the loop
            // runs.
            m_path = path;
            for (int i = 0; i < m_paths.Count; ++i)
            {
                if (!Different(m_paths[i]))
                {
                    return false;
                }
            }

            // The path is stored as a new collection, so adding or removing points in the caller's
            // collection later does not change the stored list.
            PointCollection points = new PointCollection();
            foreach (Point point in m_path)
            {
                points.Add(point);
            }
            m_paths.Add(points);
            return true;
        }

        private bool Different(PointCollection points)
        {
            bool different = false;
            if (m_path.Count != points.Count)
            {
                different = true;
            }
            else
            {
                // Two paths match only when their counts are equal and every pair of points lies
                // within 0.01 of each other.
                for (int i = 0; i < m_path.Count; ++i)
                {
                    if ((m_path[i] - points[i]).Length > 0.01)
                    {
                        different = true;
                        break;
                    }
                }
            }

            return different;
        }
    }
}
