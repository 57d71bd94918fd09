/*
 * Keeps a chain of parts as a Graph of GraphPartNode, each wrapping a PartNode, with a start node
 * and port and an end node and port marking where the chain enters and leaves. Chains are built by
 * the constructors or Append, and grown by inserting nodes between existing neighbours. Every edge
 * records a port on each side. Ordered output and ToString walk depth-first from the start node
 * using per-node flags, and only nodes reachable from the start appear. The copy constructor
 * clones every node and rebuilds its edges by index. ResultaatlijstEnumerator walks the nodes by
 * position.
 */
using System;
using System.Collections;
using System.Text;

using DecisionModel.MofSpie;

using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Preferences;

using Obsatia.Technics.Geometry;

namespace DecisionModel.Resultaat
{

    public class ResultaatLijst : Graph
    {
        GraphPartNode m_startNode;
        int m_startPort;
        GraphPartNode m_endNode;
        int m_endPort;
        /// <summary>
        /// ResetToString runs before the walk because AddContentRecursive skips any node whose
        /// ToStringDone is already set. Without a start node the result is empty.
        /// </summary>
        public override string ToString()
        {
            StringBuilder result = new StringBuilder();
            if (m_startNode != null)
            {
                ResetToString();
                AddContentRecursive(m_startNode, result);
            }
            return result.ToString();
        }

        /// <summary>
        /// Depth-first and recursive: each node is printed before its unvisited neighbours,
        /// separated by "; ", so recursion depth grows with chain length.
        /// </summary>
        void AddContentRecursive(GraphPartNode startNode, StringBuilder content)
        {
            startNode.ToStringDone = true;
            content.Append(startNode.ToString());
            for (int index = 0; index < startNode.NeighborsCount; index++)
            {
                GraphPartNode neighborNode = startNode.Neighbors(index);
                if (neighborNode.ToStringDone == false)
                {
                    content.Append("; ");
                    AddContentRecursive(neighborNode, content);
                }
            }
        }

        public PartNodeCollection GetOrderedCollection()
        {
            PartNodeCollection result = new PartNodeCollection();
            GraphPartNodeCollection nodeList = GetOrderedNodeList();
            foreach (GraphPartNode node in nodeList)
            {
                result.Add(node.Value);
            }
            return result;
        }

        /// <summary>
        /// Depth-first preorder from the start node. Visited is reset before the walk so earlier
        /// walks do not hide nodes, and again after it, so the flags are left clear for the next
        /// walk.
        /// </summary>
        public GraphPartNodeCollection GetOrderedNodeList()
        {
            GraphPartNodeCollection result = new GraphPartNodeCollection();
            if (m_startNode != null)
            {
                ResetVisited();
                AddNodeRecursive(m_startNode, result);
            }
            ResetVisited();
            return result;
        }

        static void AddNodeRecursive(GraphPartNode startNode, GraphPartNodeCollection nodeList)
        {
            startNode.Visited = true;
            nodeList.Add(startNode);
            for (int index = 0; index < startNode.NeighborsCount; index++)
            {
                GraphPartNode neighborNode = startNode.Neighbors(index);
                if (neighborNode.Visited == false)
                {
                    AddNodeRecursive(neighborNode, nodeList);
                }
            }
        }

        public GraphPartNode StartNode
        {
            get
            {
                return m_startNode;
            }
            set
            {
                m_startNode = value;
            }
        }

        public int StartPort
        {
            get
            {
                return m_startPort;
            }
            set
            {
                m_startPort = value;
            }
        }

        /// <summary>
        /// Null when there is no start node. Otherwise it returns the connector for StartPort on
        /// the start part, which may itself be null when that part is missing.
        /// </summary>
        public Connector StartConnector
        {
            get
            {
                if (m_startNode == null)
                {
                    return null;
                }
                return m_startNode.Value.GetConnector(m_startPort);
            }
        }

        public GraphPartNode EndNode
        {
            get
            {
                return m_endNode;
            }
            set
            {
                m_endNode = value;
            }
        }

        public int EndPort
        {
            get
            {
                return m_endPort;
            }
            set
            {
                m_endPort = value;
            }
        }

        public Connector EndConnector
        {
            get
            {
                if (m_endNode == null)
                {
                    return null;
                }
                return m_endNode.Value.GetConnector(m_endPort);
            }
        }

        public ResultaatLijst()
        {
        }

        /// <summary>
        /// Single-part chain: the same node is both start and end, entered at startPort and left at
        /// endPort. If startPart is null, both StartNode and EndNode stay null.
        /// </summary>
        public ResultaatLijst(Part startPart, int startPort, bool startIsSegment, int endPort)
        {
            InitStartNode(startPart, startPort, startIsSegment, new Matrix(), 0, 0d);
            EndNode = StartNode;
            EndPort = endPort;
        }

        /// <summary>
        /// Two nodes with identity-style new matrices and id 0. They are joined only when connected
        /// is true, through port fromStart on the start part and port toEnd on the end part.
        /// </summary>
        public ResultaatLijst(int startPort, Part startPart, int fromStart, bool startIsSegment, int toEnd, Part endPart, int endPort, bool endIsSegment, bool connected)
        {
            InitStartNode(startPart, startPort, startIsSegment, new Matrix(), 0, 0d);
            InitEndNode(endPart, endPort, endIsSegment, new Matrix(), 0, 0d);
            if (connected)
            {
                AddUndirectedEdge(m_startNode, m_endNode, fromStart, toEnd);
            }
        }

        private void InitStartNode(Part startPart, int startPort, bool startIsSegment, Matrix transform, int id, double length)
        {
            // No node is created for a null part, and the port is then left unchanged.
            if (startPart != null)
            {
                m_startNode = new GraphPartNode(new PartNode(startPart, startIsSegment, transform, id, length));
                AddNode(m_startNode);
                m_startPort = startPort;
            }
        }

        private void InitEndNode(Part endPart, int endPort, bool endIsSegment, Matrix transform, int id, double length)
        {
            if (endPart != null)
            {
                m_endNode = new GraphPartNode(new PartNode(endPart, endIsSegment, transform, id, length));
                AddNode(m_endNode);
                m_endPort = endPort;
            }
        }

        /// <summary>
        /// Three passes. The first clones every node in index order. The second recreates each
        /// adjacency entry as a directed edge; since each undirected edge is listed at both of its
        /// nodes, both directions come back. The third re-points the start and end node at the
        /// clones.
        /// </summary>
        public ResultaatLijst(ResultaatLijst other)
        {
            {
                for (int index = 0; index < other.Count; index++)
                {
                    GraphPartNode otherNode = other[index];
                    GraphPartNode thisNode = new GraphPartNode(otherNode.Value.CloneValues());
                    AddNode(thisNode);
                }
                for (int index = 0; index < other.Count; index++)
                {
                    GraphPartNode otherNode = other[index];
                    GraphPartNode thisNode = this[index];
                    for (int edgeIndex = 0; edgeIndex < otherNode.NeighborsCount; edgeIndex++)
                    {
                        GraphPartNode otherNeighbor = otherNode.Neighbors(edgeIndex);
                        // IndexOf gives the neighbour's position in other, which matches its
                        // clone's position here because the first pass added clones in the same
                        // order.
                        int neighborIndex = other.IndexOf(otherNeighbor);
                        GraphPartNode thisNeighbor = this[neighborIndex];
                        int thisPort = otherNode.Ports(edgeIndex);
                        int thisNeighborPort = otherNode.NeighborPorts(edgeIndex);
                        AddDirectedEdge(thisNode, thisNeighbor, thisPort, thisNeighborPort);
                    }
                }
                for (int index = 0; index < other.Count; index++)
                {
                    GraphPartNode otherNode = other[index];
                    GraphPartNode thisNode = this[index];
                    if (otherNode == other.m_startNode)
                    {
                        m_startNode = thisNode;
                    }
                    if (otherNode == other.m_endNode)
                    {
                        m_endNode = thisNode;
                    }
                }
            }
            m_startPort = other.m_startPort;
            m_endPort = other.m_endPort;
        }

        public GraphPartNode AddBetween(GraphPartNode from, int portFrom, int portToPart, PartNode partNode, int portFromPart, int portTo, GraphPartNode to)
        {
            GraphPartNode newNode = new GraphPartNode(partNode);
            AddBetween(from, portFrom, portToPart, newNode, portFromPart, portTo, to);
            return newNode;
        }
        /// <summary>
        /// The ports are portFrom on from, portToNewNode on the new node facing from,
        /// portFromNewNode on the new node facing to, and portTo on to. With both neighbours,
        /// ChangeUndirectedEdges rewires from and to through the new node. With one neighbour, only
        /// that link is added. With none, the node is added unconnected.
        /// </summary>
        public void AddBetween(GraphPartNode from, int portFrom, int portToNewNode, GraphPartNode newNode, int portFromNewNode, int portTo, GraphPartNode to)
        {
            AddNode(newNode);

            if (from != null)
            {
                if (to != null)
                {
                    ChangeUndirectedEdges(from, portFrom, portToNewNode, newNode, portFromNewNode, portTo, to);
                }
                else
                {
                    AddUndirectedEdge(from, newNode, portFrom, portToNewNode);
                }
            }
            else
            {
                if (to != null)
                {
                    AddUndirectedEdge(newNode, to, portFromNewNode, portTo);
                }
            }
        }

        public void AddNewSolutionBetween(GraphPartNode from, int portFrom, ResultaatLijst newSolution, int portTo, GraphPartNode to)
        {
            // The node instances of newSolution are added as they are, not cloned, so they now
            // belong to both graphs. Only its StartNode and EndNode are linked to from and to.
            foreach (GraphPartNode ddNode in newSolution)
            {
                AddNode(ddNode);
            }
            if (from != null)
            {
                if (to != null)
                {
                    ChangeUndirectedEdges(from, portFrom, newSolution.StartPort, newSolution.StartNode, newSolution.EndNode, newSolution.EndPort, portTo, to);
                }
                else
                {
                    AddUndirectedEdge(from, newSolution.StartNode, portFrom, newSolution.StartPort);
                }
            }
            else
            {
                if (to != null)
                {
                    AddUndirectedEdge(newSolution.EndNode, to, newSolution.EndPort, portTo);
                }
            }
        }

        /// <summary>
        /// Any existing edges among from, to and to2 are removed first. Then from is joined to the
        /// tee, and the tee is joined to to and to2 through its two outgoing ports. A null
        /// neighbour simply gets no edge.
        /// </summary>
        public void AddNewTeeNode(GraphPartNode from, int portFrom, int portToNewTeeNode, GraphPartNode newTeeNode, int portFromNewTeeNode, int portTo, GraphPartNode to, int portFromNewTeeNode2, int portTo2, GraphPartNode to2)
        {
            AddNode(newTeeNode);

            if (from != null)
            {
                if (to != null)
                {
                    RemoveEdge(from, to);
                }
                if (to2 != null)
                {
                    RemoveEdge(from, to2);
                }
                AddUndirectedEdge(from, newTeeNode, portFrom, portToNewTeeNode);
            }
            if (to != null)
            {
                if (to2 != null)
                {
                    RemoveEdge(to, to2);
                }
                AddUndirectedEdge(newTeeNode, to, portFromNewTeeNode, portTo);
            }
            if (to2 != null)
            {
                AddUndirectedEdge(newTeeNode, to2, portFromNewTeeNode2, portTo2);
            }
        }

        public void AddAfter(GraphPartNode from, int portFrom, int portToNewNode, GraphPartNode newNode, int portFromNewNode)
        {
            GraphPartNode to = null;
            int portTo = 0;
            int edgeIndex = 0;
            // Looks for the edge that leaves from through portFrom. If one exists, its neighbour
            // and neighbour port become to and portTo, so the new node is spliced in before them.
            // Otherwise to stays null, portTo stays 0, and the node is only attached after from.
            for (; edgeIndex < from.PortsCount; edgeIndex++)
            {
                if (from.Ports(edgeIndex) == portFrom)
                {
                    break;
                }
            }
            if (edgeIndex < from.PortsCount)
            {
                to = from.Neighbors(edgeIndex);
                portTo = from.NeighborPorts(edgeIndex);
            }
            AddBetween(from, portFrom, portToNewNode, newNode, portFromNewNode, portTo, to);
        }

        public void AddBefore(int portToNewNode, GraphPartNode newNode, int portFromNewNode, int portTo, GraphPartNode to)
        {
            GraphPartNode from = null;
            int portFrom = 0;
            int edgeIndex = 0;
            // Mirror of AddAfter: the neighbour already linked at portTo becomes from, so the new
            // node is spliced in ahead of to, or only attached to to when that port is free.
            for (; edgeIndex < to.PortsCount; edgeIndex++)
            {
                if (to.Ports(edgeIndex) == portTo)
                {
                    break;
                }
            }
            if (edgeIndex < to.PortsCount)
            {
                from = to.Neighbors(edgeIndex);
                portFrom = to.NeighborPorts(edgeIndex);
            }
            AddBetween(from, portFrom, portToNewNode, newNode, portFromNewNode, portTo, to);
        }

        public void Append(int portToNewPart, Part newPart, int portFromNewPart)
        {
            // The new node gets no transform (TransformSet false), id 0 and length 0. On an empty
            // chain it becomes the start node entered at portToNewPart. Otherwise it is inserted
            // after the current end at EndPort. Either way it becomes the end, left through
            // portFromNewPart.
            GraphPartNode newNode = new GraphPartNode(new PartNode(newPart, false, null, 0, 0d));
            if (m_endNode == null)
            {
                AddNode(newNode);
                StartNode = newNode;
                StartPort = portToNewPart;
            }
            else
            {
                AddAfter(m_endNode, m_endPort, portToNewPart, newNode, portFromNewPart);
            }
            EndNode = newNode;
            EndPort = portFromNewPart;
        }
    }

    public class ResultaatlijstEnumerator : IEnumerator
    {
        ResultaatLijst m_lijst;
        /// <summary>
        /// -1 stands for the position before the first node. Current reads m_lijst[m_currentIndex],
        /// so it is meaningful only after MoveNext has returned true.
        /// </summary>
        int m_currentIndex = -1;
        public ResultaatlijstEnumerator(ResultaatLijst lijst)
        {
            m_lijst = lijst;
        }

        public object Current
        {
            get
            {
                return m_lijst[m_currentIndex];
            }
        }

        public bool MoveNext()
        {
            m_currentIndex++;
            return m_currentIndex < m_lijst.Count;
        }

        public void Reset()
        {
            m_currentIndex = -1;
        }
    }
}
