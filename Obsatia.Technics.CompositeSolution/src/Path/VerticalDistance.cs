/*
 * Adds up the height change along a path of nodes. It counts from the start port to the first
 * node's origin, across each adjacent pair's shared connection, and from the last node's origin to
 * the end port. An input leg takes the origin Z minus the connector Z, and an output leg takes the
 * connector Z minus the origin Z. In both cases upward travel along the path counts as positive.
 * Nodes without TransformSet, and consecutive nodes that are not neighbours, contribute 0.
 * Horizontal segments contribute 0.
 */
using System;
using DecisionModel.Resultaat;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Geometry;

namespace Obsatia.Technics.CompositeSolution.Path {
	public class VerticalDistance {
		/// <summary>
		/// Gets the total vertical distance from the start port of the first node to the end port of the last node.
		/// </summary>
		/// <returns>Vertical distance</returns>
		public double GetDistance(GraphPartNodeCollection path, Int32 startPort, Int32 endPort) {
			// An empty path gives 0. With one node, both the start and end ports are measured on
			// that node and the loop does not run.
			if (path.Count == 0) return 0.0;
			Double totalDistance = DistanceToPort(path[0], startPort, input);
			for (Int32 i = 1; i < path.Count; i++)
				totalDistance += Distance(path[i - 1], path[i]);
			totalDistance += DistanceToPort(path[path.Count-1], endPort, output );
			return totalDistance;
		}

		private Double Distance(GraphPartNode prevNode, GraphPartNode node) {
			Double distance = 0.0;
			if (prevNode.Value.TransformSet == true && node.Value.TransformSet == true && prevNode.NeighborsContains(node)) {
				Int32 neighborIndex = prevNode.NeighborsIndexOf(node);
				// Ports and NeighborPorts share this index, giving the port on each side of the same
				// connection.
				Int32 port = prevNode.Ports(neighborIndex);
				// Example: the previous node's origin is at Z 0 and its port at Z 10, giving +10
				// as output. The next node's port is at Z 10 and its origin at Z 30, giving 20 as
				// input. The sum of 30 equals the rise from origin to origin.
				distance = GetVerticalDistanceToPort(prevNode, port, output );
				Int32 neighborPort = prevNode.NeighborPorts(neighborIndex);
				distance += GetVerticalDistanceToPort(node, neighborPort, input);
			}
			return distance;
		}

		/// <summary>
		/// These name the Boolean that picks which way round the Z difference is taken.
		/// </summary>
		private const Boolean input = true;
		private const Boolean output = false;

		private static Double DistanceToPort(GraphPartNode node, Int32 startPort, Boolean input) {
			Double distance = 0.0;
			if (node.Value.TransformSet ==  true) {
				distance = GetVerticalDistanceToPort(node, startPort, input);
			}
			return distance;
		}

		private static Double GetVerticalDistanceToPort(GraphPartNode node, Int32 port, Boolean input) {
			Direction direction = new Direction(node, port);
			Boolean isHorizontal = direction.IsHorizontal();
			// A horizontal segment does not change height between its origin and its port.
			if (isHorizontal == true && node.Value.IsSegment == true) return 0.0;
			Point position = node.Value.Transform.Origin;
			Point positionConnector = node.Value.GetPosition(port);
			Double vertDistance;
			if (isHorizontal == true) {
				Vector directionConnector = node.Value.GetDirection(port);
				// For a horizontal non-segment node, the Z is taken from a line through the origin
				// along the connector direction, evaluated at the connector's X and Y.
				vertDistance = GetVerticalComponent(input, position, positionConnector, directionConnector);
			} else {
				vertDistance = GetVerticalDistance(input, position, positionConnector);
			}
			return vertDistance;
		}

		private static Double GetVerticalComponent(Boolean input, Point position, Point positionConnector, Vector directionConnector) {
			Double distance = new InfiniteLine(position, directionConnector).ComputeZ(positionConnector.X, positionConnector.Y);
			Double result;
			if (input) {
				result = distance - positionConnector.Z;
			} else {
				result = positionConnector.Z - distance;
			}
			return result;
		}

		/// <summary>
		/// Example: origin Z 30 and connector Z 10 give 20 as input and -20 as output.
		/// </summary>
		private static Double GetVerticalDistance(Boolean input, Point position, Point positionConnector) {
			Double result;
			if (input)
				result = position.Z - positionConnector.Z;
			else
				result = positionConnector.Z - position.Z;
			return result;
		}


	}
}
