/*
 * Fails a candidate whose graph contains a loop, recording an error for each node on the first
 * loop found.
 */
using DecisionModel.Resultaat;

namespace Obsatia.Technics.CompositeSolution
{
    public class NoLoopsSpecification : Specification
    {
        /// <summary>
        /// Holds the node the closing edge points back to while the recursion unwinds, so that only
        /// nodes on the loop get an error.
        /// </summary>
        private GraphPartNode m_visitedNeighbor = null; // Check for fittings having more than one unvisited neighbor

        public override bool IsSatisfiedBy(Solution candidate)
        {
            CompositionErrors.Clear();
            m_visitedNeighbor = null;       
            candidate.ResetVisited();
            foreach (GraphPartNode node in candidate)
            {
                // Starting a search from every unvisited node covers disconnected parts; the first
                // loop found ends the check.
                if (!node.Visited && !CheckLoopsRecursive(candidate, null, node))
                    return false;
            }
            return true;
        }

        private bool CheckLoopsRecursive(Solution candidate, GraphPartNode previous, GraphPartNode node)
        {
            node.Visited = true;
            for (int i = 0; i < node.NeighborsCount; i++)
            {
                GraphPartNode neighbour = node.Neighbors(i);
                if (neighbour != previous)    // Skip for previous neighbour
                {
                    if (neighbour.Visited)
                    {
                        // For A-B-C-A searched from A, C finds A already visited, so C gets an
                        // error at its port toward A. Unwinding then adds B and A, and at A the
                        // marker is cleared so nodes above A get no error.
                        AddNode(node, node.Ports(i));
                        m_visitedNeighbor = neighbour;
                        return false;
                    }

                    if (!CheckLoopsRecursive(candidate, node, neighbour))
                    {
                        if (m_visitedNeighbor != null)  // is set
                        {
                            AddNode(node, node.Ports(i)); // add this fitting also
                            if (node == m_visitedNeighbor)  // closing
                                m_visitedNeighbor = null;
                        }
                        return false;
                    }
                }
            }
            return true;
        }

        private void AddNode(GraphPartNode node)
        {
            CompositionError error = new CompositionError();
            error.Position = null;
            error.Node = node.Value;
            CompositionErrors.Add(error);
        }
        private void AddNode(GraphPartNode node, int port)
        {
            CompositionError error = new CompositionError();
            error.Position = node.Value.GetPosition(port);
            error.Node = node.Value;
            CompositionErrors.Add(error);
        }

    }
}
