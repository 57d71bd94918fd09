/*
 * Wraps a PartNode as a graph vertex whose Edges list is the only store for neighbors, own ports,
 * neighbor ports and port-visited flags. The Neighbors, Ports, NeighborPorts and PortsVisited
 * groups are parallel views over that list, all indexed by edge position. Index i therefore means
 * the same edge in every group, and every Count equals Edges.Count. Visited and ToStringDone are
 * plain per-node flags that Graph resets, and ChangePort renumbers a link on both of its ends.
 */
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Geometry;

namespace DecisionModel.Resultaat
{
    public class GraphPartNode
    {
        public PartNode Value;
        public EdgeCollection Edges = new EdgeCollection();

        private bool m_visited;
        private bool m_toStringDone;

        public GraphPartNode(PartNode value)
        {
            this.Value = value;
        }

        #region Neighbors

        public int NeighborsCount
        {
            get { return Edges.Count; }
        }

        /// <summary>
        /// i is an edge position from 0 to Edges.Count - 1; a value outside that range makes the
        /// Collection indexer throw ArgumentOutOfRangeException.
        /// </summary>
        public GraphPartNode Neighbors(int i)
        {
            return Edges[i].Neighbor;
        }

        public bool NeighborsContains(GraphPartNode neighbor)
        {
            for (int i = 0; i < Edges.Count; i++)
            {
                if (Edges[i].Neighbor == neighbor)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Compares nodes by reference, and with several edges to the same neighbor it returns the
        /// first.
        /// </summary>
        public int NeighborsIndexOf(GraphPartNode neighbor)
        {
            for (int i = 0; i < Edges.Count; i++)
            {
                if (Edges[i].Neighbor == neighbor)
                {
                    return i;
                }
            }
            return -1;
        }
        #endregion


        #region Ports  

        public int PortsCount
        {
            get { return Edges.Count; }
        }

        public int Ports(int i)
        {
            return Edges[i].Port;
        }
            
        #endregion

        #region NeighborPorts

        public int NeighborPortsCount
        {
            get { return Edges.Count; }
        }

        public bool PortsContains(int port)
        {
            for (int i = 0; i < Edges.Count; i++)
            {
                if (Edges[i].Port == port)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the first edge whose own port equals port, or -1. The index can be passed to
        /// Neighbors or NeighborPorts to see what sits on that port. For example, with edges on
        /// ports 1 and 2, PortsIndexOf(2) returns 1.
        /// </summary>
        public int PortsIndexOf(int port)
        {
            for (int i = 0; i < Edges.Count; i++)
            {
                if (Edges[i].Port == port)
                {
                    return i;
                }
            }
            return -1;
        }

        public int NeighborPorts(int i)
        {
            return Edges[i].NeighborPort;
        }

        public bool NeighborPortsContains(int neighborPort)
        {
            for (int i = 0; i < Edges.Count; i++)
            {
                if (Edges[i].NeighborPort == neighborPort)
                {
                    return true;
                }
            }
            return false;
        }


        public int NeighborPortsIndexOf(int neighborPort)
        {
            for (int i = 0; i < Edges.Count; i++)
            {
                if (Edges[i].NeighborPort == neighborPort)
                {
                    return i;
                }
            }
            return -1;
        }
        #endregion

        #region PortsVisited
        public int PortsVisitedCount
        {
            get { return Edges.Count; }
        }

        public bool PortsVisited(int i)
        {
            return Edges[i].PortVisited;
        }

        public void SetPortsVisited(int i)
        {
            Edges[i].PortVisited = true;
        }

        public void ResetPortsVisited()
        {
            for (int i = 0; i < Edges.Count; i++)
            {
                Edges[i].PortVisited = false;
            }

        }
        public bool PortsVisitedContains(bool portVisited)
        {
            for (int i = 0; i < Edges.Count; i++)
            {
                if (Edges[i].PortVisited == portVisited)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// PortsVisitedIndexOf(false) gives the first edge not yet marked, or -1 when every edge is
        /// marked.
        /// </summary>
        public int PortsVisitedIndexOf(bool portVisited)
        {
            for (int i = 0; i < Edges.Count; i++)
            {
                if (Edges[i].PortVisited == portVisited)
                {
                    return i;
                }
            }
            return -1;
        }

        #endregion

        public bool Visited
        {
            get { return m_visited; }
            set { m_visited = value; }
        }

        public bool ToStringDone
        {
            get { return m_toStringDone; }
            set { m_toStringDone = value; }
        }

        /// <summary>
        /// Delegates to the wrapped PartNode, so Value must be non-null.
        /// </summary>
        public override string ToString()
        {
            return Value.ToString();
        }

        /// <summary>
        /// Sets this node's port on its first edge to to, and the matching NeighborPort on to's
        /// first edge back to this node; a missing record leaves that side unchanged. For example,
        /// if A is on port 3 toward B, ChangePort(5, B) called on A sets A's record port to 5 and
        /// B's NeighborPort to 5.
        /// </summary>
        public void ChangePort(int port, GraphPartNode to)
        {
            for (int i = 0; i < this.Edges.Count; i++)
            {
                if (this.Edges[i].Neighbor == to)
                {
                    this.Edges[i].Port = port;
                    break;
                }
            }
            for (int i = 0; i < to.Edges.Count; i++)
            {
                if (to.Edges[i].Neighbor == this)
                {
                    to.Edges[i].NeighborPort = port;
                    return;
                }
            }
        }

    }
}
