using System.Linq;

using Geom = Obsatia.Technics.Geometry;
using Cat = Obsatia.Technics.Catalog;

using DecisionModel.Resultaat;

namespace Obsatia.Technics.CompositeSolution
{
    ///<summary>
	/// Making a valid solution out of the graph by stretching the segments
	///</summary>
	public class StretchSegmentLayout : LayoutBase
	{
        /// <summary>
        /// Reset to true at the start of each layout and set to false whenever a segment cannot be
        /// stretched to meet its neighbour.
        /// </summary>
        public bool Succeeded = true;

        /// <summary>
        /// When true, layout stops at the first failed stretch; when false, all segments are still
        /// tried and only Succeeded records the failure.
        /// </summary>
        public bool CheckSucceeded = false;

		public override void MakeLayoutOf(Solution candidate)
		{
			Succeeded = true;

            //Check if we have a segment:
            bool foundSegment = false;

            // Without any segment there is nothing to stretch and the candidate is left unchanged.
            foreach (var node in candidate)
            {
                if (node.Value.IsSegment)
                {
                    foundSegment = true;
                    break;
                }
            }

            if (!foundSegment)
                return;

			foreach (var node in candidate)
			{
				if (node.Value.IsSegment)
				{
					StretchSegment(node);
                    if (EndLoop())
                        return;
				}
			}
		}

        private bool EndLoop()
        {
            if (Succeeded == true)
                return false;

            if (CheckSucceeded)
                return true;

            return false;
        }

		private void StretchSegment(GraphPartNode gnode)
		{
			for (int i = 0; i < gnode.NeighborsCount; ++i)
			{
				// Arguments are passed from the neighbour's side: the neighbour becomes the from
				// node and the segment's own port becomes portTo.
				SetSegment(gnode.Neighbors(i), gnode.NeighborPorts(i), gnode, gnode.Ports(i));
                if (EndLoop())
                    return;
            }
        }
        
        private void SetSegment(GraphPartNode from, int portFrom, GraphPartNode segment, int portTo)
        {
            Geom::Point FromPosition;
            Geom::Vector FromDirection;

            // Port 0 on the from side means a branch of a virtual wye, which has no catalogue
            // connector, so its position is computed from the wye instead.
            if (portFrom != 0)
            {
                // The from node is a real peice of pipe;
                Cat::Connector fromConnector = from.Value.GetConnector(portFrom);
                // A missing connector skips this connection silently without marking the layout as
                // failed.
                if (fromConnector == null)
                    return;

                FromPosition = from.Value.GetPosition(fromConnector);
                FromDirection = from.Value.GetDirection(fromConnector);
            }
            else
            {
                // The from node is a branch in a virtual wye, so we have to find the position of the branch

                BranchPosition branch = new BranchPosition(from.Value, segment.Value, portTo);

                // When the branch position cannot be found, the stretch is skipped and Succeeded
                // is not changed.
                if (!branch.GetPosition())
                    return;

                FromPosition = branch.Position;
                FromDirection = branch.Direction;
            }

            // The 'to' node is always a segment:
            if (portTo != 0)
            {
                // Get the connector of the S to get direction and position
                Cat::Connector toConnector = segment.Value.GetConnector(portTo);
                // Port 0 on the segment side has no connector to move, so nothing is stretched.
                if (toConnector == null)
                    return;

                // Get the position of the connector to know how much to stretch the segment
                Geom::Point toPosition = segment.Value.GetPosition(toConnector);

                // Main: Check if the distance between branches is sufficient
                if ((toPosition - FromPosition).Length > MaximalConnectorDistance())
                    if (!segment.Value.StretchSegment(FromPosition, FromDirection, portTo))
                        Succeeded = false;
            }
        }
	}
}
