/*
 * Finds the cheapest chain of nodes between two nodes of a Solution, where each node is addressed
 * by its index in the Solution. ComputeShortestDistances marks the start as settled. It then
 * repeatedly lets GetNext pick the closest unsettled node and SetDistanceToNeighborsOf lower the
 * tentative cost of that node's unsettled neighbours, filling m_distance and m_predecessor as it
 * goes. GetShortestPath walks the predecessor chain back from the end node. GetShortestDistance
 * adds the start and end connector lengths to the settled cost of the end node.
 */
using System;
using DecisionModel.Resultaat;
using Geo = Obsatia.Technics.Geometry;

namespace Obsatia.Technics.CompositeSolution.Path
{
    public class Dijkstra
    {
        /// <summary>
        /// Tentative cost from the start node, indexed like the Solution; Double.MaxValue means not
        /// reached yet.
        /// </summary>
        private double[] m_distance;
        /// <summary>
        /// Index of the node each node was reached from, or NoPredecessor; read backwards to
        /// rebuild a path.
        /// </summary>
        private int[] m_predecessor;
        private Solution m_network;
        /// <summary>
        /// Settled nodes, whose cost is final; Contains is a linear scan.
        /// </summary>
        private AllowedVertices m_allowedNodes = new AllowedVertices();
        private int m_start;
        private const int NoPredecessor = -1;

        public Dijkstra(Solution network)
        {
            m_network = network;
            m_distance = new double[network.Count];
            m_predecessor = new int[network.Count];

            for (int i = 0; i < network.Count; i++)
            {
                // Starting at Double.MaxValue keeps unreached nodes out of GetNext, because it
                // only accepts values strictly below its MaxValue seed.
                m_distance[i] = Double.MaxValue;
                m_predecessor[i] = NoPredecessor;
            }
        }

        /// <summary>
        /// Runs the search from startNode; a node that is not in the Solution leaves every array
        /// untouched.
        /// </summary>
        private void ComputeShortestDistances(GraphPartNode startNode)
        {
            m_start = m_network.IndexOf(startNode);

            if (m_start == -1)
            {
                return;
            }

            m_distance[m_start] = 0.0;
            m_allowedNodes.Add(m_start);
            SetDistanceToNeighborsOf(m_start);

            // The start is already settled, so at most Count - 1 further nodes can be settled.
            for (int i = 1; i < m_distance.Length; i++)
            {
                int next = GetNext();

                // Only unreached nodes remain, so the rest of the graph is not connected to the
                // start.
                if (next == -1)
                {
                    return; // disjunct graph
                }

                m_allowedNodes.Add(next);
                SetDistanceToNeighborsOf(next);
            }
        }

        private void SetDistanceToNeighborsOf(int next)
        {
            GraphPartNode node = m_network[next];

            for (int i = 0; i < node.NeighborsCount; i++)
            {
                GraphPartNode neighbor = node.Neighbors(i);
                int port = node.Ports(i);
                int neighborPort = node.NeighborPorts(i);

                int j = m_network.IndexOf(neighbor);

                // Settled neighbours are skipped because their cost can no longer drop.
                if (!m_allowedNodes.Contains(j))
                {
                    double distance = m_distance[next] + GetDistance(
                        node,
                        port,
                        neighborPort,
                        neighbor);

                    // Only a strictly cheaper route replaces the stored cost and predecessor, so
                    // on ties the first route found wins.
                    if (distance < m_distance[j])
                    {
                        m_distance[j] = distance;
                        m_predecessor[j] = next;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the unsettled node with the lowest finite cost, or -1 when none has been
        /// reached; ties go to the lowest index.
        /// </summary>
        private int GetNext()
        {
            double minDistance = Double.MaxValue;
            int minIndex = -1;

            for (int i = 0; i < m_distance.Length; i++)
            {
                if (m_allowedNodes.Contains(i))
                {
                    continue;
                }

                double distance = m_distance[i];

                if (distance < minDistance)
                {
                    minDistance = distance;
                    minIndex = i;
                }
            }

            return minIndex;
        }

        private double GetDistance(
            GraphPartNode startNode,
            int port,
            int neighborPort,
            GraphPartNode nextNode)
        {
            Geo.Vector distVec1 = new Geo.Vector(startNode.Value.GetConnector(port).Position);
            Geo.Vector distVec2 = new Geo.Vector(nextNode.Value.GetConnector(neighborPort).Position);

            // The edge cost is the sum of both connector position vectors' lengths; for positions
            // (100,0,0) and (0,50,0) it is 150.
            return distVec1.Length + distVec2.Length;
        }

        private bool ShortestPathFound(GraphPartNode endNode)
        {
            int end = m_network.IndexOf(endNode);

            if (end < 0)
            {
                return false;
            }

            // The start has no predecessor yet still counts as reached.
            return (end == m_start || m_predecessor[end] != NoPredecessor);
        }

        public int[] GetShortestPath(GraphPartNode startNode, GraphPartNode endNode)
        {
            // A one-node network yields the single index 0 without searching, whatever nodes are
            // passed.
            if (m_network.Count == 1)
            {
                return new int[1];
            }

            ComputeShortestDistances(startNode);

            if (!ShortestPathFound(endNode))
            {
                return new int[0];
            }

            int node = m_network.IndexOf(endNode);
            AllowedVertices path = new AllowedVertices();

            // Collects indices from the end back to the start; a repeated index means the
            // predecessor chain cycles, and an empty result is returned.
            while (node != m_start)
            {
                if (path.Contains(node))
                {
                    return new int[0]; // loop
                }
                path.Add(node);
                node = m_predecessor[node];

                if (node == NoPredecessor)
                {
                    return new int[0];
                }
            }

            path.Add(m_start);
            int count = path.Count;
            int[] nodes = new int[count];

            // Reverses the collected order, so a chain gathered as 5, 3, 0 is returned as 0, 3, 5.
            for (int i = 0; i < count; i++)
            {
                nodes[i] = path[count - 1 - i];
            }

            return nodes;
        }

        public double GetShortestDistance(
            int startPort,
            GraphPartNode startNode,
            GraphPartNode endNode,
            int endPort)
        {
            Geo.Vector distVec1 = new Geo.Vector(startNode.Value.GetConnector(startPort).Position);
            Geo.Vector distVec2 = new Geo.Vector(endNode.Value.GetConnector(endPort).Position);
            // The start and end connector lengths are counted even for a one-node network.
            double distance = distVec1.Length + distVec2.Length;

            if (m_network.Count == 1)
            {
                return distance;
            }

            ComputeShortestDistances(startNode);

            if (ShortestPathFound(endNode))
            {
                int end = m_network.IndexOf(endNode);
                distance += m_distance[end];

                return distance;
            }
            else
            {
                // Double.MaxValue tells callers the end node cannot be reached.
                return Double.MaxValue; // disconnected
            }
        }
    }
}
