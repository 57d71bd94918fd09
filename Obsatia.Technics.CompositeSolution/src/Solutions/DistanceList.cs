using System.Collections.Generic;

using DecisionModel.Resultaat;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Geometry;

namespace Obsatia.Technics.CompositeSolution.Solutions
{
    /// <summary> A ordered list of connectors </summary>
    /// <remarks>
    /// The space between this connectors can be occupied by a connector. 
    /// The placement of this connector should not be checked, but is not necessary allowed.
    /// </remarks>
    public class DistanceList
    {
        /// <summary>
        /// Sets the minimal distance of the connector which one get to be similar
        /// </summary>
        /// <param name="distance"></param>
        public void SetmaximalConnectorDistance(double distance)
        {
            // The window is symmetric: a node matches a query distance d when its key lies
            // strictly between d minus this value and d plus this value. The default is 1.0.
            m_maximalConnectorDistance = distance;
        }

        #region Get

        /// <summary>
        /// Gets nodes which are about at the given distance from 
        /// one of these nodes.
        /// </summary>
        /// <param name="distance"></param>
        /// <returns></returns>
        public GraphPartNodeCollection GetNearNodes(double distance)
        {
            // Returns an empty collection when no key falls inside the window around the distance.
            // With a distance of 10 and a window of 1, the keys 9.5 and 10.8 match, but 9.0 and
            // 11.0 do not.
            int start = GetStartIndex(distance);
            if (start < 0)
            {
                return new GraphPartNodeCollection();
            }
            int end = GetEndIndex(start, distance);
            return GetNodes(start, end);
        }

        /// <summary>
        /// Get the first index from the nodes which close at the
        /// must be considered.
        /// </summary>
        /// <param name="startDistance"></param>
        /// <returns></returns>
        private int GetStartIndex(double startDistance)
        {
            int length = m_sortedList.Count;
            if (length == 0)
            {
                // there are no nodes found
                return -1;
            }

            // calulate the boundaries around the look up distance
            // as a result of the maximal connector distance
            double startLookUpValue = startDistance - m_maximalConnectorDistance;
            double endLookUpValue = startDistance + m_maximalConnectorDistance;

            int start = 0;
            int end = m_sortedList.Count - 1;
            int index = end / 2;
            // If the smallest key is already above the lower bound, it is the first candidate. The
            // remaining question is only whether it also lies below the upper bound.
            double currentKey = m_sortedList.Keys[0];
            if (currentKey > startLookUpValue)
            {
                if (currentKey < endLookUpValue)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }

            // A single key that failed the check above has no successor that could match.
            if (length == 1)
            {
                return -1;
            }
            else if (length == 2)
            {
                currentKey = m_sortedList.Keys[1];
                if (currentKey > startLookUpValue && currentKey < endLookUpValue)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }

            // A bisection on the sorted keys that keeps Keys[start] at or below the lower bound. It
            // stops when start and end are adjacent, with index on end, the first key above
            // the lower bound.
            while (start + 1 < end)
            {
                currentKey = m_sortedList.Keys[index];
                if (currentKey > startLookUpValue)
                {
                    end = index;
                }
                else 
                {
                    start = index;
                }

                // calculate the next index
                int gap = end - start;
                // The step rounds up so that index moves past start and the loop always shrinks
                // the range. For example, start 0 and end 5 give 0 + 2 + 1 = 3.
                index = start + gap / 2 + gap % 2;
            }

            // A key exactly equal to either bound is excluded here. The loop passes keys equal
            // to the lower bound, so a larger key inside the window that follows is still found.
            currentKey = m_sortedList.Keys[index];
            if (currentKey > startLookUpValue && currentKey < endLookUpValue)
            {
                return index;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Gets the last index from the nodes which close at the
        /// must be considered.
        /// </summary>
        /// <param name="start"></param>
        /// <param name="endDistance"></param>
        /// <returns></returns>
        private int GetEndIndex(int start, double endDistance)
        {
            // The start index has already been checked, so the result is never below start. Keys
            // equal to the upper bound are included here, unlike in GetStartIndex.
            int lastValue = start;
            double endLookUpValue = endDistance + m_maximalConnectorDistance;
            for (int index = start + 1; index < m_sortedList.Count; index++)
            {
                double currentKey = m_sortedList.Keys[index];
                if (currentKey > endLookUpValue)
                {
                    return lastValue;
                }
                else
                {
                    lastValue = index;
                }
            }

            return lastValue;
        }

        /// <summary>
        /// Adds all graph part nodes from the given range to the nodes collection
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        private GraphPartNodeCollection GetNodes(int start, int end)
        {
            GraphPartNodeCollection gnodes = new GraphPartNodeCollection();
            for (int index = start; index <= end; index++)
            {
                foreach (GraphPartNode gnode in m_sortedList.Values[index])
                {
                    gnodes.Add(gnode);
                }
            }

            return gnodes;
        }

        #endregion

        #region Add / Clear

        /// <summary>
        /// Adds a node at the given distance to an ordened list.
        /// When the node is already added, the node is not adden an longer.
        /// </summary>
        /// <param name="distance"></param>
        /// <param name="gnode"></param>
        public void AddNode(double distance, GraphPartNode gnode)
        {
            // Nodes at exactly the same distance share one entry. The same node added twice is
            // stored twice.
            if (m_sortedList.ContainsKey(distance))
            {
                m_sortedList[distance].Add(gnode);
                return;
            }

            double key = distance;

            GraphPartNodeCollection list = new GraphPartNodeCollection();
            list.Add(gnode);
            m_sortedList.Add(key, list);
        }

        /// <summary>
        /// Clears this solution.
        /// </summary>
        public void Clear()
        {
            m_sortedList.Clear();
        }

        /// <summary>
        /// Returns if there are nodes added.
        /// </summary>
        /// <returns></returns>
        public bool IsEmpty()
        {
            return m_sortedList.Count == 0;
        }

        #endregion      

        /// <summary>
        /// The keys are distances in ascending order, which the index search depends on.
        /// </summary>
        private SortedList<double, GraphPartNodeCollection> m_sortedList = new SortedList<double, GraphPartNodeCollection>();
        private double m_maximalConnectorDistance = 1.0;
    }
}
