/*
 * Snaps single-port parts onto the connectors of already placed fittings. Every non-segment node
 * whose TransformSet is true is handed to StartRecursion. MakeLayoutPairWise moves the target node
 * only when the target has one port, both nodes are placed, neither is a segment and neither port
 * is 0. SetTransform then puts the target's connector on the source connector, facing the opposite
 * way.
 */
using System;
using DecisionModel.Resultaat;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Geometry;

namespace Obsatia.Technics.CompositeSolution.Layout {
	public class PositionLastLayout : LayoutBase {
		public override void MakeLayoutOf(Solution candidate) {
			PositionNeighbours(candidate);
		}

		private void PositionNeighbours(Solution candidate) {
			foreach (GraphPartNode node in candidate) {
				if (node.Value.TransformSet == true && node.Value.IsSegment == false) StartRecursion(candidate, node);
			}
		}

		protected override Boolean MakeLayoutPairWise(Solution candidate, GraphPartNode from, Int32 portFrom, GraphPartNode to, int portTo) {
			// Every exit, including the ones that skip the pair, returns true.
			if (to.PortsCount > 1) return true;
			if (from.Value.TransformSet == false) return true;
			if (to.Value.TransformSet == false) return true;
			if (from.Value.IsSegment == true || to.Value.IsSegment == true) return true;
			if (portFrom == 0 || portTo == 0) return true;
			SetTransform(from, portFrom, to, portTo);
			return true;
		}

		private void SetTransform(GraphPartNode from, Int32 portFrom, GraphPartNode to, Int32 portTo) {
			Connector connFrom = from.Value.GetConnector(portFrom);
			if (connFrom == null) return;
			Point positionFrom = from.Value.GetPosition(connFrom);

			Connector connTo = to.Value.GetConnector(portTo);
			if (connTo == null) return;
			// A gap within MaximalConnectorDistance is left untouched. Only a larger gap makes the
			// target jump onto the source connector.
			if ((to.Value.GetPosition(connTo) - positionFrom).Length > LayoutBase.MaximalConnectorDistance()) {
				to.Value.SetPosition(connTo, positionFrom);
				Vector directionFrom = from.Value.GetDirection(connFrom);
				to.Value.SetDirection(connTo, directionFrom.MultiplyBy(-1));
				to.Value.TransformSet = true;
			}

		}

	}
}
