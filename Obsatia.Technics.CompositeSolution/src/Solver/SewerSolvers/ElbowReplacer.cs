/*
 * Splits a graph node that holds a combined two-45-degree-elbow part into two separate elbow
 * nodes, and can add a pipe segment between them. The existing node is reused for the first elbow.
 * The second elbow goes into a new node added to the graph, and the old neighbour edges are
 * rewired onto the pair. The steps run in a fixed order: choose begin and end ports from Slope,
 * read sub-parts, positions and directions, rebuild the first node, create the second, then
 * reconnect. Fields carry state between these steps, and one instance can be reused for several
 * nodes.
 */
using Obsatia.Technics.CompositeSolution.Solutions;
using Geometry = Obsatia.Technics.Geometry;
using Catalog = Obsatia.Technics.Catalog;
using Res = DecisionModel.Resultaat;

namespace Obsatia.Technics.CompositeSolution.Solver.SewerSolvers
{
    class ElbowReplacer
    {
        /// <summary>
        /// The candidate solution serves both as the graph edited here and as the target of
        /// AddBetween.
        /// </summary>
        Res.Graph m_graph;
        Res.GraphPartNode m_graphPartNode;
        Res.PartNode m_partNode;
        Catalog.Two45DegreeElbows m_parts;
        Solution m_candidate;
        Catalog.Part m_firstPart;
        Catalog.Part m_secondPart;
        Res.GraphPartNode m_newNode;
        Geometry.Point m_inputPosition;
        Geometry.Point m_outputPosition;
        Geometry.Vector m_inputDirection;
        Geometry.Vector m_outputDirection;

        /// <summary>
        /// The sign of Slope decides which port of the combined part is treated as the begin port.
        /// </summary>
        public double Slope;

        /// <summary>
        /// These defaults are overwritten by SetSlope and SetPorts before use.
        /// </summary>
        int m_mainBeginPort = 1;
        int m_mainEndPort = 2;
        int m_firstBeginPort = 1;
        int m_firstToSecondPort = 2;
        int m_secondtoFirstPort = 1;
        int m_secondEndPort = 2;

        /// <summary>
        /// These are assigned only when the input and output directions are not parallel.
        /// AddSegment does nothing while any of them is null.
        /// </summary>
        Geometry.Point m_firstToSecondPoint;
        Geometry.Point m_secondtoFirstPoint;
        Geometry.Vector m_firstToSecondDirection;
        Geometry.Vector m_firstToSecondWidthDirection;

        public ElbowReplacer(Solution candidate)
        {
            m_graph = candidate;
            m_candidate = candidate;
        }

        public void ReplaceOneElbowByTwoElbowsAndPipe(Res.GraphPartNode gnode, Res.PartNode segmentPartNode)
        {
            ReplaceOneElbowByTwoElbows(gnode);
            AddSegment(segmentPartNode);
        }

        public void ReplaceOneElbowByTwoElbows(Res.GraphPartNode gnode)
        {
            m_graphPartNode = gnode;
            m_partNode = gnode.Value;
            m_parts = m_partNode.Part as Catalog.Two45DegreeElbows;
            
            // Nodes whose part is not a two-45 combination are left unchanged.
            if (m_parts == null)
            {
                return;
            }

            SetSlope();
            SetPorts();
            SetFirstNodeBack();
            SetSecondNodeBack();
            RestoreConnections();
        }

        void SetSlope()
        {
            // With zero or negative slope the inlet is the begin port; a positive slope swaps
            // inlet and outlet.
            if (Slope <= 0.0)
            {
                m_mainBeginPort = m_parts.InletPort();
                m_mainEndPort = m_parts.OutletPort();
            }
            else
            {
                m_mainBeginPort = m_parts.OutletPort();
                m_mainEndPort = m_parts.InletPort();
            }
        }

        void SetPorts()
        {
            m_firstPart = m_parts.InputPart(m_mainBeginPort);
            m_firstBeginPort = m_parts.InputPartInputPort(m_mainBeginPort);
            m_firstToSecondPort = m_parts.InputPartOutputPort(m_mainBeginPort);

            m_secondPart = m_parts.OutputPart(m_mainEndPort);
            m_secondtoFirstPort = m_parts.OutputPartInputPort(m_mainEndPort);
            m_secondEndPort = m_parts.OutputPartOutputPort(m_mainEndPort);

            // Positions and directions are read from the chosen begin and end ports of the combined
            // part before the node's part is overwritten, since the overwrite changes what these ports mean.
            m_inputPosition = m_partNode.GetPosition(m_mainBeginPort);
            m_outputPosition = m_partNode.GetPosition(m_mainEndPort);
            m_inputDirection = m_partNode.GetDirection(m_mainBeginPort);
            m_outputDirection = m_partNode.GetDirection(m_mainEndPort);
        }

        /// <summary>
        /// The first elbow takes over the original node. Its begin port is placed at the combined
        /// part's input position and direction.
        /// </summary>
        void SetFirstNodeBack()
        {
            var firstNode = m_partNode;
            firstNode.Part = m_firstPart.CloneValues();
            firstNode.SetPosition(m_firstBeginPort, m_inputPosition);
            firstNode.SetDirection(m_firstBeginPort, m_inputDirection);

            // A cross product longer than 0.01 means the two directions are not parallel. For
            // perpendicular unit vectors its length is 1. Only then is the bend plane set and the
            // outlet point read for the later segment.
            var normal = m_inputDirection.CrossProduct(m_outputDirection);
            if (normal.Length > 0.01)
            {
                var inletConnector = firstNode.GetConnector(m_firstBeginPort);
                var outletConnector = firstNode.GetConnector(m_firstToSecondPort);
                firstNode.SetNormal(inletConnector, outletConnector, normal);
                m_firstToSecondPoint = firstNode.GetPosition(outletConnector);
                m_firstToSecondDirection = firstNode.GetDirection(outletConnector);
                m_firstToSecondWidthDirection = firstNode.GetWidthDirection(outletConnector);
            }
            firstNode.TransformChanged = true;
        }

        void SetSecondNodeBack()
        {
            Res.PartNode m_secondNode = new Res.PartNode(m_secondPart.CloneValues());
            m_secondNode.SetPosition(m_secondEndPort, m_outputPosition);
            m_secondNode.SetDirection(m_secondEndPort, m_outputDirection);

            // The operands are in reverse order compared with the first elbow, so this normal
            // points the opposite way, matching the second elbow's outlet-to-inlet connector
            // order.
            var normal = m_outputDirection.CrossProduct(m_inputDirection);
            if (normal.Length > 0.01)
            {
                var outletConnector = m_secondNode.GetConnector(m_secondEndPort);
                var inletConnector = m_secondNode.GetConnector(m_secondtoFirstPort);
                m_secondNode.SetNormal(outletConnector, inletConnector, normal);
                m_secondtoFirstPoint = m_secondNode.GetPosition(inletConnector);
            }
            m_secondNode.TransformChanged = true;
            // Only the new node is flagged TransformSet here.
            m_secondNode.TransformSet = true;

            m_newNode = new Res.GraphPartNode(m_secondNode);
            m_graph.AddNode(m_newNode);
        }

        void RestoreConnections()
        {
            // Only one or two ports are handled. With any other count the old edges are left as
            // they are, yet the link between the two elbows is still added.
            if (m_graphPartNode.PortsCount == 1)
            {
                RestoreOneConnection();
            }
            else if (m_graphPartNode.PortsCount == 2)
            {
                RestoreBothConnections();
            }
            SetFirstToSecondConnection();
        }

        void RestoreOneConnection()
        {
            var existingNode = m_graphPartNode.Neighbors(0);
            var existingPort = m_graphPartNode.NeighborPorts(0);

            // The edge is removed and added again so that it refers to the first elbow's begin
            // port number instead of the combined part's port.
            m_graph.RemoveEdge(existingNode, m_graphPartNode);
            m_graph.AddUndirectedEdge(existingNode, m_graphPartNode, existingPort, m_firstBeginPort);
        }

        void RestoreBothConnections()
        {
            var beginNode = m_graphPartNode.Neighbors(0);
            var beginPort = m_graphPartNode.NeighborPorts(0);
            var endNode = m_graphPartNode.Neighbors(1);
            var endPort = m_graphPartNode.NeighborPorts(1);

            m_graph.RemoveEdge(beginNode, m_graphPartNode);
            m_graph.RemoveEdge(m_graphPartNode, endNode);

            m_graph.AddUndirectedEdge(beginNode, m_graphPartNode, beginPort, m_firstBeginPort);
            // The end neighbour is moved from the reused node to the new second-elbow node.
            m_graph.AddUndirectedEdge(m_newNode, endNode, m_secondEndPort, endPort);
        }

        void SetFirstToSecondConnection()
        {
            m_graph.AddUndirectedEdge(m_graphPartNode, m_newNode, m_firstToSecondPort, m_secondtoFirstPort);
        }

        void AddSegment(Res.PartNode segmentNode)
        {
            if (segmentNode == null)
            {
                return;
            }
            if (m_firstToSecondPoint == null || m_secondtoFirstPoint == null ||
                m_firstToSecondDirection == null || m_firstToSecondWidthDirection == null)
            {
                return;
            }
            // The segment runs from the first elbow's outlet point to the second elbow's inlet
            // point. Its width direction is derived from the first elbow's outlet frame.
            var direction = m_secondtoFirstPoint - m_firstToSecondPoint;
            var widthDir = Catalog.Segment.NewWidthDirection(m_firstToSecondDirection, m_firstToSecondWidthDirection, direction);
            segmentNode.SetSegment(m_firstToSecondPoint, m_secondtoFirstPoint, widthDir);

            Res.GraphPartNode newSegmentNode = new Res.GraphPartNode(segmentNode);
            // The segment is inserted between the two elbows, with its port 1 on the first elbow
            // and its port 2 on the second.
            m_candidate.AddBetween(m_graphPartNode, m_firstToSecondPort, 1, newSegmentNode, 2, m_secondtoFirstPort, m_newNode);
        }
    }
}
