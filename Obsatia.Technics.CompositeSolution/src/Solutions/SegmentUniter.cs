/*
 * Merges chains of parallel, linked segments in a solution into single segments. UniteSegments
 * collects the segment nodes, clears every Visited flag, and runs Unite for each segment that no
 * earlier walk has reached. Unite walks out from port 1 and port 2 through parallel neighbouring
 * segments and through parts of type code RK, recording a start and end connector. Adapt then
 * reshapes the segment to span them and copies the far connectors' connection settings onto it.
 * Absorbed segments and passed RK nodes go on a shared removal list, which is applied only after
 * all walks have finished.
 */
using System;

using DecisionModel.Resultaat;

using Obsatia.Technics.Catalog;
using Obsatia.Technics.Geometry;
using Obsatia.Technics.CompositeSolution;

namespace Obsatia.Technics.CompositeSolution.Solutions
{
    public class SegmentUniter
    {
        
        /// Aligns segments that follow each other. 

        public void UniteSegments(Solution candidate)
        {
            // State is reset on each call. Visited is cleared on every node, not only on segments,
            // because the walks mark any neighbour they inspect.
            m_errors.Clear();
            m_candidate = candidate;
            m_removeNodes = new PartNodeList();
            var segmentNodes = new GraphPartNodeCollection();
            foreach (var gnode in candidate)
            {
                if (gnode.Value.IsSegment)
                {
                    segmentNodes.Add(gnode);
                }
                gnode.Visited = false;
            }

            // A segment marked Visited by an earlier walk is skipped here, and a walk marks every
            // neighbour it looks at.
            foreach (var gnode in segmentNodes)
            {
                if (!gnode.Visited)
                {
                    Unite(gnode);
                }
            }
            // Nodes are taken out only after all walks are done, so no walk reads the neighbours
            // of a node that is already gone.
            m_candidate.RemoveNodes(m_removeNodes);
        }
        /// <summary>
        /// Resets the start and end fields for this chain. The port loop fills them through
        /// SetStartNode for port value 1 and SetEndNode for port value 2, and ignores every other
        /// port value.
        /// </summary>
        private void Unite(GraphPartNode gnode)
        {
            gnode.Visited = true;
            m_startNode = null;
            m_startConnector = null;
            m_endNode = null;
            m_endConnector = null;
            for (int nr = 0; nr < gnode.PortsCount; nr++)
            {
                var port = gnode.Ports(nr);
                switch (port)
                {
                    case 1:
                        SetStartNode(port, gnode);
                        break;
                    case 2:
                        SetEndNode(gnode, port);
                        break;

                }
            }
            // If the port 1 side found nothing, the segment's own connector 1 becomes the start,
            // but only when the port 2 side found an end. If neither side found anything, the
            // segment is left untouched.
            if (m_startNode == null)
            {
                if (m_endNode == null || m_endConnector == null)
                {
                    return;
                }
                m_startNode = gnode;
                m_startConnector = gnode.Value.GetConnector(1);
            }
            // A missing end falls back to the segment's own connector 2. The return here fires
            // only when the start connector is null.
            if (m_endNode == null)
            {
                if (m_startNode == null || m_startConnector == null)
                {
                    return;
                }
                m_endNode = gnode;
                m_endConnector = gnode.Value.GetConnector(2);
            }
            Adapt(gnode);
        }
        /// <summary>
        /// Walks from the given port of gnode. Each neighbour on that port is marked Visited. A
        /// segment neighbour is tested by SetStartSegment, and an RK neighbour is passed through by
        /// walking on from all its other ports. A port number of 0 on either side of the link ends
        /// the walk.
        /// </summary>
        private void SetStartNode(int port, GraphPartNode gnode)
        {
            if (port == 0)
            {
                return;
            }
            for (int nr = 0; nr < gnode.NeighborsCount; nr++)
            {
                if (gnode.Ports(nr) == port)
                {
                    var neighbor = gnode.Neighbors(nr);
                    var neighborPort = gnode.NeighborPorts(nr);
                    if (neighborPort == 0)
                    {
                        return;
                    }
                    neighbor.Visited = true;
                    if (neighbor.Value.IsSegment)
                    {
                        SetStartSegment(neighbor, neighborPort, port, gnode);
                    }
                    else if (neighbor.Value.Part.Type.Code == "RK")
                    {
                        for (int ip = 0; ip < neighbor.PortsCount; ip++)
                        {
                            var nport = neighbor.Ports(ip);
                            if (nport != neighborPort)
                            {
                                SetStartNode(nport, neighbor);
                            }
                        }
                    }
                }
            }
            return;
        }
        /// <summary>
        /// Accepts the neighbour only when its direction at the shared port is parallel to gnode's.
        /// The neighbour's far port (1 gives 2, any other gives 1) must have a connector; the
        /// neighbour then becomes the start, and the walk continues from there. Each later match
        /// overwrites the start, so the last one reached wins. Returns true for parallel directions
        /// even when there is no far connector.
        /// </summary>
        private bool SetStartSegment(GraphPartNode neighbor, int neighborPort, int port, GraphPartNode gnode)
        {
            if (neighbor.Value.GetDirection(neighborPort).IsparallelTo(gnode.Value.GetDirection(port)))
            {
                var inPort = neighborPort == 1 ? 2 : 1;
                var connector = neighbor.Value.GetConnector(inPort);
                if (connector != null)
                {
                    m_startNode = neighbor;
                    m_startConnector = connector;
                    // gnode is an RK node only when the walk passed through one, so that RK node
                    // is removed together with the segment behind it.
                    if (gnode.Value.Part.Type.Code == "RK")
                    {
                        m_removeNodes.Add(gnode);
                    }
                    m_removeNodes.Add(neighbor);
                    SetStartNode(inPort, neighbor);
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Mirror of SetStartNode for the end side, filling the end fields through SetEndSegment.
        /// </summary>
        private void SetEndNode(GraphPartNode gnode, int port)
        {
            if (port == 0)
            {
                return;
            }
            for (int nr = 0; nr < gnode.NeighborsCount; nr++)
            {
                if (gnode.Ports(nr) == port)
                {
                    var nport = gnode.NeighborPorts(nr);
                    if (nport == 0)
                    {
                        return;
                    }
                    var neighbor = gnode.Neighbors(nr);

                    neighbor.Visited = true;
                    if (neighbor.Value.IsSegment)
                    {
                        SetEndSegment(gnode, port, nport, neighbor);
                    }
                    else if (neighbor.Value.Part.Type.Code == "RK")
                    {
                        for (int ip = 0; ip < neighbor.PortsCount; ip++)
                        {
                            var pport = neighbor.Ports(ip);
                            if (pport != nport)
                            {
                                SetEndNode(neighbor, pport);
                            }
                        }
                    }
                }
            }
            return;
        }
        /// <summary>
        /// Same rule as SetStartSegment: a parallel neighbour with a far connector becomes the end,
        /// is queued for removal along with any RK node passed, and the walk continues beyond it.
        /// </summary>
        private void SetEndSegment(GraphPartNode gnode, int port, int neighborPort, GraphPartNode neighbor)
        {
            if (gnode.Value.GetDirection(port).IsparallelTo(neighbor.Value.GetDirection(neighborPort)))
            {
                var neighInPort = neighborPort == 1 ? 2 : 1;
                var neighConnector = neighbor.Value.GetConnector(neighInPort);
                if (neighConnector != null)
                {
                    m_endNode = neighbor;
                    m_endConnector = neighConnector;
                    if (gnode.Value.Part.Type.Code == "RK")
                    {
                        m_removeNodes.Add(gnode);
                    }
                    m_removeNodes.Add(neighbor);
                    SetEndNode(neighbor, neighInPort);
                }
            }
        }
        /// <summary>
        /// Needs both start and end set. If the walk from B reached A on port 1 and C on port 2, B
        /// is reshaped from A's far connector position to C's, using A's width direction. B also
        /// takes over the connection settings of those two connectors.
        /// </summary>
        private void Adapt(GraphPartNode gnode)
        {
            var origin = m_startNode.Value.GetPosition(m_startConnector);
            var direction = m_startNode.Value.GetWidthDirection(m_startConnector);
            var method = m_startConnector.ConnectionMethod;
            var pars = m_startConnector.GetDisplayParameters();
            var endPoint = m_endNode.Value.GetPosition(m_endConnector);
            var endMethod = m_endConnector.ConnectionMethod;
            var endPars = m_endConnector.GetDisplayParameters();
            var connector = gnode.Value.GetConnector(1);
            if (connector != m_startConnector)
            {
                connector.ConnectionMethod = m_startConnector.ConnectionMethod;
                // Clearing first stops the copied parameters from being added on top of the
                // segment's own parameters.
                connector.GetDisplayParameters().Clear();
                connector.AddDisplayParameters(m_startConnector.GetDisplayParameters());
            }
            var endConnector = gnode.Value.GetConnector(2);
            if (endConnector != m_endConnector)
            {
                endConnector.ConnectionMethod = m_endConnector.ConnectionMethod;
                endConnector.GetDisplayParameters().Clear();
                endConnector.AddDisplayParameters(m_endConnector.GetDisplayParameters());
            }
            gnode.Value.SetSegment(origin, endPoint, direction);
        }

        public CompositionErrorCollection Errors
        {
            get { return m_errors; }
        }

        /// <summary>
        /// Replaced by a new list on each UniteSegments call and applied at its end.
        /// </summary>
        PartNodeList m_removeNodes = new PartNodeList();
        CompositionErrorCollection m_errors = new CompositionErrorCollection();
        Solution m_candidate;
        /// <summary>
        /// Start and end found by the current Unite call; a later find overwrites an earlier one.
        /// </summary>
        GraphPartNode m_startNode;
        Connector m_startConnector;
        GraphPartNode m_endNode;
        Connector m_endConnector;
    }

    class SplitterError : CompositionError
    {

    }
}
