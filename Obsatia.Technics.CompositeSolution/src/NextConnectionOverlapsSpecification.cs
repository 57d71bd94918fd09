using System.Linq;

using Obsatia.Technics.Catalog;
using Obsatia.Technics.Geometry;
using DecisionModel.Resultaat;

namespace Obsatia.Technics.CompositeSolution
{
	/// <summary>
	/// Fittings and pipes must fit at the next position
	/// </summary>
	public class NextConnectionOverlapsSpecification : Specification
	{
        #region Member variables

        GraphPartNode m_neighbor;
        int m_neighborPort;
        #endregion

		/// <summary>
		/// Resets visited flags and checks without walking islands. CheckSegmentToFitting uses the
		/// port visited flags to avoid checking the same pair twice.
		/// </summary>
		public override bool IsSatisfiedBy(Solution candidate)
		{
            candidate.ResetVisited();
            return IsSatisfiedBy(candidate, false);
        }

        /// <summary>
        /// CheckNeighbor
        /// </summary>
        /// <param name="from"></param>
        /// <param name="portFrom"></param>
        /// <param name="to"></param>
        /// <param name="portTo"></param>
        /// <returns></returns>
        protected override bool CheckNeighbor(GraphPartNode from, int portFrom, GraphPartNode to, int portTo)
        {
            // No ports : return
            if (portFrom == 0 || portTo == 0)
            {
                return true;
            }

            bool fromSegment = from.Value.IsSegment;
            bool toSegment = to.Value.IsSegment;

            // Only segments : return 
            if (fromSegment && toSegment)
            {
                return true;
            }

            // Get the connectors on the ports
            Connector fromConnector = from.Value.GetConnector(portFrom);
            Connector toConnector = to.Value.GetConnector(portTo);

            // Null connectors : return
            if (fromConnector == null || toConnector == null)
            {
                return true;
            }

            // Segment to fitting
            if (fromSegment && !toSegment)
            {
                return CheckSegmentToFitting(from, fromConnector, toConnector, to);
            }
            // fitting to segment
            if (!fromSegment && toSegment)
            {
                // The arguments are swapped so the segment always comes first.
                return CheckSegmentToFitting(to, toConnector, fromConnector, from);

            }
            // Both fittings
            return true;
        }

        private bool CheckSegmentToFitting(GraphPartNode segment, Connector segmentConnector, Connector fittingConnector, GraphPartNode fitting)
        {
            // Mask the segments port visited : prevents double checking from both sides
            int segmentPortTo = segment.PortsIndexOf(segmentConnector.Port);
            segment.SetPortsVisited(segmentPortTo);

            // Search for neighbor
            if (!GetNeighbor(segment, segmentConnector.Port))
                return true;

            return CheckSegmentFromFittingToFitting(fittingConnector, fitting);

        }

        /// <summary>
        /// Finds the segment's other connected port: it must be non-zero, not the port just used,
        /// not visited, and have a non-zero neighbour port. The result is stored in fields. Returns
        /// false when the segment has no far neighbour, and then the check passes.
        /// </summary>
        private bool GetNeighbor(GraphPartNode segment, int segmentPort)
        {
            m_neighbor = null;
            m_neighborPort = 0;
            foreach (Edge edge in segment.Edges)
            {
                if (edge.Port != 0 && edge.Port != segmentPort && edge.NeighborPort != 0 && !edge.PortVisited)
                {
                    m_neighbor = edge.Neighbor;
                    m_neighborPort = edge.NeighborPort;
                    return true;
                }
            }
            return false;
        }
        private bool CheckSegmentFromFittingToFitting(Connector fittingConnector, GraphPartNode fitting)
        {
            // Get the connector from the neighbor (again fitting)
            Connector neighborConector = m_neighbor.Value.GetConnector(m_neighborPort);
            if (neighborConector == null)
                return false;

            // Get the positions that must be not overlapping the guaranteed room
            Point neighborPosition = m_neighbor.Value.GetPosition(neighborConector);

            // Check : the neighobring fittings must not overlap with guaranteed room of the "middle" fitting
            return (fitting.Value.GetPosition(fittingConnector) - neighborPosition).Length
                    >= neighborConector.OverschuifMaat + fittingConnector.OverschuifMaat;
        }
	}
}
