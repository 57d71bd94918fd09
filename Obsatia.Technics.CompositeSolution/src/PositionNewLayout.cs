/*
 * Gives transforms to unplaced parts by spreading out from parts that are already placed. A first
 * pass seeds from placed non-segments; if non-segments remain unplaced, a second pass seeds from
 * placed segments. Through a numbered port, a chain of unplaced pass-through nodes is collected
 * into RESLIST up to the next placed node. That chain, nextFixedNode and its port are then handed
 * to offset and transform helpers. These fields are shared state that is overwritten by each
 * GetNewNodes call.
 */
using DecisionModel.Resultaat;
using Obsatia.Technics.Geometry;
using Obsatia.Technics.Catalog;
using SGraphPartNodeCollection = DecisionModel.Resultaat.GraphPartNodeCollection;
using ResultaatLijst = DecisionModel.Resultaat.ResultaatLijst;
using CSOffset = Obsatia.Technics.CompositeSolution.Decision.Offset;
using CSTransform = Obsatia.Technics.CompositeSolution.Decision.Transform;

namespace Obsatia.Technics.CompositeSolution
{
	public class PositionNewLayout : LayoutBase
	{
		private bool m_fromSegment = false;
	    private GraphPartNode nextFixedNode;
	    private int portNextFixedNode;
        private ResultaatLijst RESLIST;

		public override void MakeLayoutOf(Solution candidate)
		{
			// Returns early when every non-segment has a transform; segments need not be placed.
			if (NonSegmentsArePositioned(candidate)) return;
			m_fromSegment = false;
			PositionNeighbours(candidate);
			if (NonSegmentsArePositioned(candidate)) return;
			m_fromSegment = true;
			PositionNeighbours(candidate);
		}

		private bool NonSegmentsArePositioned(Solution candidate)
		{
			foreach (GraphPartNode gnode in candidate)
				if (!gnode.Value.TransformSet && !gnode.Value.IsSegment) return false;
			return true;
		}

		private void PositionNeighbours(Solution candidate)
		{
			foreach (GraphPartNode gnode in candidate)
			{
				// Only nodes of the kind selected by m_fromSegment seed a walk.
				if (gnode.Value.TransformSet && (gnode.Value.IsSegment == m_fromSegment))
				  StartRecursion(candidate, gnode);
			}
		}

		protected override bool MakeLayoutPairWise(Solution candidate, GraphPartNode from, int portFrom, GraphPartNode to, int portTo)
		{
			if (from.Value.TransformSet)
			{
				if (to.Value.TransformSet) return true;
				SetTransform(from, portFrom, to, portTo);
				return true;
			}
			return true; // relaxation, allow isolated parts
		}

		private void SetTransform(GraphPartNode from, int portFrom, GraphPartNode to, int portTo)
		{
			// In the first pass segments never place neighbours; in the second, nodes marked
			// SkipPositionNew do not.
			if (!m_fromSegment)
			{
				if (from.Value.IsSegment) return;
			}
			else
			{
				if (from.Value.SkipPositionNew) return;
			}
			if (portFrom != 0)
			{
				if (from.Value.GetConnector(portFrom) == null) return;
				if (GetNewNodes(portTo, to))
				{
					AddOffset(from, portFrom);
					SetTransform(from, portFrom);
				}
			}
			else
			{
				// For source port 0, BranchPosition computes the target point. The target
				// connector is placed there, facing back along the computed direction.
				BranchPosition branchPort1Position = new BranchPosition(from.Value, to.Value, portTo);
				if (!branchPort1Position.GetPosition()) return;
				Point position = branchPort1Position.Position;
				Vector direction = branchPort1Position.Direction;

				if (portTo != 0)
				{
					Connector connector = to.Value.GetConnector(portTo);
					if (connector == null) return;
					to.Value.SetPosition(connector, position);
					to.Value.SetDirection(connector, direction.MultiplyBy( -1));
					to.Value.TransformSet = true;
				}
			}
		}

        private bool GetNewNodes(int portTo, GraphPartNode to)
		{
			RESLIST = new DecisionModel.Resultaat.ResultaatLijst();
			int portSegmentTo = portTo;
			GraphPartNode segmentTo = to;
			int port = NextNode(portSegmentTo, segmentTo);
			// Follows nodes that pass straight through on one port code, stopping when NextNode
			// returns 0.
			while (port != 0)
			{
				int neighborIndex = segmentTo.PortsIndexOf(port);
				portSegmentTo = segmentTo.NeighborPorts(neighborIndex);
				segmentTo = segmentTo.Neighbors(neighborIndex);
				port = NextNode(portSegmentTo, segmentTo);
			}
			if (segmentTo.Value.TransformSet)
			{
			  nextFixedNode = segmentTo;
			  portNextFixedNode = portSegmentTo;
			}
			else
			{
			  nextFixedNode = null;
			  portNextFixedNode = 0;
			}
			return RESLIST.Count != 0;
		}

		private int NextNode(int portTo, GraphPartNode to)
		{
			// Setting Visited here also keeps DoRecursion from entering the node later and
			// prevents loops in the chain.
			if (to.Value.TransformSet) return 0;
			if (to.Visited == true) return 0;
			else to.Visited = true;

			Connector targetConnector = to.Value.GetConnector(portTo);
			if (targetConnector == null) return 0;
			for (int i = 0; i < to.PortsCount; i++)
			{
				int port = to.Ports(i);
				if (port == portTo) continue;
				if (port == 0) continue;
				Connector connector = to.Value.GetConnector(port);
				if (connector == null) continue;
				// The chain leaves through the first other port whose connector shares the entry
				// connector's port code. If none matches, the node ends the chain with exit port
				// 0.
				if (connector.PortCode == targetConnector.PortCode)
				{
					Add(portTo, to, port);
					return port;
				}
			}
			Add(portTo, to, 0);
			return 0;
		}

		private void Add(int portTo, GraphPartNode next, int port)
		{
			GraphPartNode gnode = new GraphPartNode(next.Value);
			if (RESLIST.Count == 0)
			{
			  RESLIST.AddNode(gnode);
			  RESLIST.StartPort = portTo;
			  RESLIST.StartNode = gnode;
			}
			else
			{
			  RESLIST.AddAfter(RESLIST.EndNode, RESLIST.EndPort, portTo, gnode, port);
			}
			RESLIST.EndNode = gnode;
			RESLIST.EndPort = port;
		}

		private void AddOffset(GraphPartNode from, int portFrom)
		{
			if (nextFixedNode == null || portNextFixedNode == 0) return;
			new CSOffset()
			{
				From = from,
				PortFrom = portFrom,
				To = nextFixedNode,
				PortTo = portNextFixedNode,
				RESLIST = RESLIST,
			}.AddOffset();
		}

		private void SetTransform(GraphPartNode from, int portFrom)
		{
			new CSTransform()
			{
				From = from,
				PortFrom = portFrom,
				To = nextFixedNode,
				PortTo = portNextFixedNode,
				RESLIST = RESLIST,
			}.SetTransform();
		}
	}
}
