/*
 * Levels a whole network from its start node outward, with slope 0 unless Slope is set. The
 * constructor takes the start level from the start port's height and re-lays the network.
 * SetSlopes walks the nodes depth first, and each node is leveled at the height of the port on the
 * node it was reached from. Because that height is read after the parent has been moved, the
 * parent's new position carries into the child. After each pass, AdaptLevelLayout and
 * MismatchLayout run over the whole network.
 */
using DecisionModel.Resultaat;
using Geo = Obsatia.Technics.Geometry;
using Obsatia.Technics.CompositeSolution.Solutions.CompositeSolutions;
using Obsatia.Technics.Catalog;

namespace Obsatia.Technics.CompositeSolution.Path
{
    public class SlopeRemover
    {
        private Solution m_network;
        /// <summary>
        /// Shared by all nodes; each call to RemoveSlope overwrites Node, ports and Value.
        /// </summary>
        private Level m_level = new Level();

        public double Level
        {
            set
            {
                m_level.Value = value;
            }
            get
            {
                return m_level.Value;
            }
        }

        public double Slope
        {
            set
            {
                m_level.Slope = value;
            }
            get
            {
                return m_level.Slope;
            }
        }

        public bool ChangeSlope
        {
            set
            {
                m_level.ChangeSlope = value;
            }
            get
            {
                return m_level.ChangeSlope;
            }
        }

        public SlopeRemover(Solution network)
        {
            m_network = network;
            m_level.Slope = 0.0;

            // The start level is only read when there is a start node with a nonzero start port;
            // otherwise Value stays at its default.
            if (m_network.Count != 0 && m_network.StartNode != null && m_network.StartPort != 0)
            {
                m_level.Value = m_network.StartNode.Value.GetPosition(m_network.StartPort).Z;
            }

            AdaptLevels();
            Reconnect();
        }

        public void SetSlopes()
        {
            if (m_network.Count != 0 && m_network.StartNode != null && m_network.StartPort != 0)
            {
                // Visited flags are cleared first so that each node is leveled once, even in a
                // network with cycles.
                m_network.ResetVisited();
                double level = m_level.Value;
                DoRecursion(m_network.StartNode, m_network.StartPort, level);
            }

            AdaptLevels();
            Reconnect();
        }

        /// <summary>
        /// Recursion depth grows with the length of the longest branch walked.
        /// </summary>
        private void DoRecursion(
            GraphPartNode node,
            int port,
            double level)
        {
            node.Visited = true;
            RemoveSlope(node, port, level);

            for (int i = 0; i < node.NeighborsCount; i++)
            {
                GraphPartNode otherNode = node.Neighbors(i);

                if (!otherNode.Visited)
                {
                    int neighborPort = node.NeighborPorts(i);
                    int thisPort = node.Ports(i);
                    // Read after the current node has been leveled, so the child starts at the
                    // parent's new port height.
                    double otherLevel = node.Value.GetPosition(thisPort).Z;

                    DoRecursion(
                        otherNode,
                        neighborPort,
                        otherLevel);
                }
            }
        }

        private void RemoveSlope(
            GraphPartNode node,
            int rotationPort,
            double level)
        {
            m_level.Value = level;
            m_level.Node = node;
            m_level.RotationPort = rotationPort;
            m_level.OrientationPort = GetOrientationPort(node, rotationPort);
            m_level.Set();
        }

        /// <summary>
        /// Chooses the port that decides where the level continues: the first nonzero port other
        /// than the rotation port whose connector exists and is neither a control nor a supporting
        /// connection.
        /// </summary>
        private int GetOrientationPort(
            GraphPartNode node,
            int rotationPort)
        {
            for (int i = 0; i < node.PortsCount; i++)
            {
                int port = node.Ports(i);

                if (port != rotationPort && port != 0)
                {
                    Connector connector = node.Value.GetConnector(port);

                    if (connector != null &&
                        !IsControl(connector) &&
                        !IsSupport(connector))
                    {
                        return port;
                    }
                }
            }

            // A segment with no such port falls back to the other end: rotation port 1 gives 2,
            // and any other gives 1.
            if (node.Value.IsSegment)
            {
                if (rotationPort != 1) return 1;
                return 2;
            }

            // 0 means no orientation port, which Level treats as none.
            return 0;
        }

        private static bool IsControl(Connector connector)
        {
            // A connector without a connection method counts as neither control nor support.
            ConnectionMethod connectionMethod = connector.ConnectionMethod;
            if (connectionMethod == null) return false;
            return connectionMethod.IsControl;
        }

        private static bool IsSupport(Connector connector)
        {
            ConnectionMethod connectionMethod = connector.ConnectionMethod;
            if (connectionMethod == null) return false;
            return connectionMethod.Supporting;
        }

        private void AdaptLevels()
        {
            AdaptLevelLayout adaptLayout = new AdaptLevelLayout();
            adaptLayout.MakeLayoutOf(m_network);
        }

        private void Reconnect()
        {
            MismatchLayout mismatch = new MismatchLayout();
            mismatch.Reposition = true;
            mismatch.MakeLayoutOf(m_network);
        }
    }
}
