/*
 * Sums the horizontal run along a chain of nodes. For each pair of neighbouring nodes it adds the
 * horizontal offset of each node's connecting port from that node's transform origin. The offsets
 * of the chain's start and end ports are added at the ends. Ports whose direction is not near
 * horizontal, and nodes without a set transform, add nothing.
 */
using DecisionModel.Resultaat;
using Geo = Obsatia.Technics.Geometry;

namespace Obsatia.Technics.CompositeSolution.Path
{
    public class HorizontalDistance
    {
        /// <summary>
        /// An empty chain gives 0; a start or end port of 0 means there is no such port, and its
        /// end offset is skipped.
        /// </summary>
        public double GetDistance(GraphPartNodeCollection path, int startPort, int endPort)
        {
            if (path.Count == 0) return 0.0;

            double distance = 0.0;

            if (startPort != 0)
            {
                distance = DistanceToPort(path[0], startPort);
            }

            for (int i = 1; i < path.Count; i++)
            {
                distance += Distance(path[i - 1], path[i]);
            }

            if (endPort != 0)
            {
                distance += DistanceToPort(path[path.Count - 1], endPort);
            }

            return distance;
        }

        private double Distance(GraphPartNode prevNode, GraphPartNode node)
        {
            double distance = 0.0;

            // Both transforms must be set and the nodes must be neighbours, otherwise the pair
            // adds 0.
            if (prevNode.Value.TransformSet && node.Value.TransformSet &&
                prevNode.NeighborsContains(node))
            {
                // startPort here is the position in the neighbour lists, not a port number; it
                // selects both the port on prevNode and the matching port on node.
                int startPort = prevNode.NeighborsIndexOf(node);
                int port = prevNode.Ports(startPort);
                distance = GetHorizontalDistanceToPort(prevNode, port);
                int neighborPort = prevNode.NeighborPorts(startPort);
                distance += GetHorizontalDistanceToPort(node, neighborPort);
            }

            return distance;
        }

        private static double DistanceToPort(GraphPartNode node, int startPort)
        {
            double distance = 0.0;

            if (node.Value.TransformSet)
            {
                distance = GetHorizontalDistanceToPort(node, startPort);
            }

            return distance;
        }

        private static double GetHorizontalDistanceToPort(GraphPartNode node, int port)
        {
            Direction direction = new Direction(node, port);
            // Sloped ports contribute no horizontal run.
            if (!direction.IsHorizontal()) return 0.0;

            Geo.Point pos = node.Value.Transform.Origin;
            // Only the X and Y of the origin-to-port vector count, so a port 300 across and 40 up
            // gives 300.
            Geo.Vector vec = node.Value.GetPosition(port) - pos;
            double hdist = new Geo.Vector(vec.X, vec.Y, 0.0).Length;
            Geo.Vector dir = node.Value.GetDirection(port);

            // A port lying behind the origin relative to its own direction gives a negative run;
            // the -0.01 margin keeps near-perpendicular cases positive.
            if (vec.InProduct(dir) < -0.01)
            {
                hdist *= -1.0;
            }

            return hdist;
        }
    }
}
