/*
 * Keeps a graph of part nodes whose edges are stored on each node, as one-way Edge records that
 * pair this node's port with the neighbor's port. An undirected link is two such records, one on
 * each node, and the removal and rewiring methods edit both sides. ChangeUndirectedEdges inserts
 * one node, or a chain from startNode to endNode, between two nodes by retargeting their existing
 * records and adding the back records. ResetVisited and ResetToString clear the visited,
 * port-visited and ToStringDone flags on every node.
 */
using System;
using System.Linq;

using Obsatia.Technics.Catalog;
using Obsatia.Technics.Geometry;

namespace DecisionModel.Resultaat
{
    public class Graph : GraphPartNodeCollection
    {
        public void AddNode(GraphPartNode node)
        {
            Add(node);
        }

        public void AddNode(PartNode value)
        {
            Add(new GraphPartNode(value));
        }

        /// <summary>
        /// Adds only the from-to record and checks for no duplicate; use AddUndirectedEdge to get
        /// both directions.
        /// </summary>
        public void AddDirectedEdge(GraphPartNode from, GraphPartNode to, int portFrom, int portTo)
        {
            Edge edge = new Edge();

            edge.Neighbor = to;
            edge.Port = portFrom;
            edge.PortVisited = false;
            edge.NeighborPort = portTo;

            from.Edges.Add(edge);
        }

        public void AddUndirectedEdge(GraphPartNode from, GraphPartNode to, int portFrom, int portTo)
        {
            AddDirectedEdge(from, to, portFrom, portTo);
            AddDirectedEdge(to, from, portTo, portFrom);
        }

        /// <summary>
        /// Removes the node, then from each remaining node only the first edge that points at it.
        /// It returns true in every case.
        /// </summary>
        protected bool RemoveNode(GraphPartNode nodeToRemove)
        {
            Remove(nodeToRemove);

            foreach (GraphPartNode value in this)
            {
                int index = -1;

                foreach (Edge edge in value.Edges)
                {
                    if (edge.Neighbor == nodeToRemove)
                    {
                        index = value.Edges.IndexOf(edge);
                        break;
                    }
                }
                if (index != -1)
                {
                    value.Edges.RemoveAt(index);
                }
            }
            return true;
        }

        /// <summary>
        /// Drops the first record in each direction between the two nodes, whatever its port; if
        /// either side has no record, that side is left unchanged.
        /// </summary>
        public void RemoveEdge(GraphPartNode from, GraphPartNode to)
        {
            int nr = -1;

            foreach (Edge edge in from.Edges)
            {
                if (edge.Neighbor == to)
                {
                    nr = from.Edges.IndexOf(edge);
                    break;
                }
            }

            if (nr != -1)
            {
                from.Edges.RemoveAt(nr);
            }

            nr = -1;
            foreach (Edge edge in to.Edges)
            {
                if (edge.Neighbor == from)
                {
                    nr = to.Edges.IndexOf(edge);
                    break;
                }
            }
            if (nr != -1)
            {
                to.Edges.RemoveAt(nr);
            }
        }

        /// <summary>
        /// Single-node form, in which the new node is both the start and the end of the inserted
        /// chain.
        /// </summary>
        public void ChangeUndirectedEdges(GraphPartNode from, int portFrom, int portToNewNode, GraphPartNode newNode, int portFromNewNode, int portTo, GraphPartNode to)
        {
            ChangeUndirectedEdges(from, portFrom, portToNewNode, newNode, newNode, portFromNewNode, portTo, to);
        }

        /// <summary>
        /// Example: A port 2 is linked to B port 1, and N with ports 1 and 2 is inserted using (A,
        /// 2, 1, N, N, 2, 1, B). A's record then points to N port 1, N gains a record from port 1
        /// to A port 2, B's record points to N port 2, and N gains a record from port 2 to B port
        /// 1.
        /// </summary>
        public void ChangeUndirectedEdges(GraphPartNode from, int portFrom, int portToStartNode, GraphPartNode startNode, GraphPartNode endNode, int portFromEndNode, int portTo, GraphPartNode to)
        {
            int nr = -1;

            foreach (Edge edge in from.Edges)
            {
                if (edge.Neighbor == to && edge.Port == portFrom)
                {
                    nr = from.Edges.IndexOf(edge);
                    break;
                }
            }
            // When A has no record to B on portFrom, a new record to startNode is added instead,
            // so the call also links nodes that were not connected before.
            if (nr != -1)
            {
                from.Edges[nr].Neighbor = startNode;
                from.Edges[nr].NeighborPort = portToStartNode;
            }
            else
            {
                AddDirectedEdge(from, startNode, portFrom, portToStartNode);
            }
            // The back record is added without looking for an existing one, so repeating the call
            // adds it again.
            AddDirectedEdge(startNode, from, portToStartNode, portFrom);

            nr = -1;

            foreach (Edge edge2 in to.Edges)
            {
                if (edge2.Neighbor == from && edge2.Port == portTo)
                {
                    nr = to.Edges.IndexOf(edge2);
                    break;
                }
            }

            if (nr != -1)
            {
                to.Edges[nr].Neighbor = endNode;
                to.Edges[nr].NeighborPort = portFromEndNode;
            }
            else
            {
                AddDirectedEdge(to, endNode, portTo, portFromEndNode);
            }
            AddDirectedEdge(endNode, to, portFromEndNode, portTo);
        }

        /// <summary>
        /// Zet de bezocht-markeringen van knopen en poorten terug
        /// </summary>
        public void ResetVisited()
        {
            foreach (GraphPartNode node in this)
            {
                node.Visited = false;
                foreach (Edge edge in node.Edges)
                {
                    for (int i = 0; i < node.Edges.Count; i++)
                    {
                        node.Edges[i].PortVisited = false;
                    }
                }
            }
        }

        public void ResetToString()
        {
            foreach (GraphPartNode node in this)
            {
                node.ToStringDone = false;
            }
        }
    }
}
