/*
 * Edge is a one-way link from a node's Port to a neighbor's NeighborPort, with a visited flag;
 * EdgeCollection holds one node's edges.
 */
using System.Collections.ObjectModel;

using Obsatia.Technics.Catalog;
using Obsatia.Technics.Geometry;

namespace DecisionModel.Resultaat
{
    public class Edge
    {
        public int Port;
        public bool PortVisited;
        public int NeighborPort;
        public GraphPartNode Neighbor;
    }

    public class EdgeCollection : Collection<Edge>
    {

    }
}
