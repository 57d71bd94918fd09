/*
 * Walks a node chain in order and hands each node to one shared Level. Because of that, the level
 * reached at one node is the start level of the next. For each node the rotation port is the port
 * the previous node connects into, and the orientation port points at the next node. The last
 * node, or a lone node, uses EndPort instead.
 */
using DecisionModel.Resultaat;

namespace Obsatia.Technics.CompositeSolution.Path
{
    public class Levels
    {
        public GraphPartNodeCollection Nodes;
        public double StartLevel;
        public int StartPort;
        public int EndPort;
        public double Slope;

        /// <summary>
        /// One instance for the whole walk, so Value carries from node to node.
        /// </summary>
        private Level level = new Level();
        /// <summary>
        /// Port on the current node that the previous node connects to; it starts as StartPort.
        /// </summary>
        private int nextRotationPort;

        public void SetLevels()
        {
            if (Nodes.Count == 0)
            {
                return;
            }

            InitLevel();

            for (int i = 0; i < Nodes.Count; i++)
            {
                if (InitNode(i))
                {
                    level.Set();
                }
            }
        }

        private void InitLevel()
        {
            level.Value = StartLevel;
            level.Slope = Slope;
            nextRotationPort = StartPort;
        }

        private bool InitNode(int i)
        {
            // A lone node is both first and last, so it gets StartPort as its rotation port and
            // EndPort as its orientation port.
            if (i == 0 &&
                Nodes.Count == 1)
            {
                return SetNode(Nodes[0]);
            }
            else if (i == Nodes.Count - 1)
            {
                return SetLastNode(Nodes[i]);
            }

            // Middle nodes look ahead to the next node to find their outgoing port.
            return SetNode(Nodes[i], Nodes[i + 1]);
        }

        private bool SetNode(GraphPartNode node1)
        {
            level.Node = node1;
            level.RotationPort = nextRotationPort;
            level.OrientationPort = EndPort;

            return true;
        }

        private bool SetLastNode(GraphPartNode node1)
        {
            level.Node = node1;
            level.RotationPort = nextRotationPort;
            level.OrientationPort = EndPort;

            return true;
        }

        private bool SetNode(GraphPartNode node1, GraphPartNode node2)
        {
            level.Node = node1;
            level.RotationPort = nextRotationPort;
            int index = node1.NeighborsIndexOf(node2);
            // If the next node is not a neighbour, this node is skipped and nextRotationPort keeps
            // its value.
            if (index == -1) return false;
            level.OrientationPort = node1.Ports(index);
            // The neighbour's port on node2 becomes the rotation port when node2 is handled.
            nextRotationPort = node1.NeighborPorts(index);

            return true;
        }
    }
}
