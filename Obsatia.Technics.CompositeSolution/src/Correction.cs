/*
 * Base for the fix-up steps a Specification tries when a candidate fails it; CompositeSolver calls
 * Modify on each in turn. Subclasses can use ModifyPairWise, which resets the candidate's visited
 * flags and walks its graph depth-first. The walk calls the ModifyPair hook once for every edge
 * that leads to a node not yet visited.
 */
using System.Linq;
using System.Threading;

using DecisionModel.Resultaat;

namespace Obsatia.Technics.CompositeSolution
{
	/// <summary>
	/// Base class for the specification specific corrections
	/// </summary>
	public abstract class Correction
	{
		#region Member Variables

		private SingleSolver m_singleSolver;
        private Specification m_specification;

		#endregion

		#region Properties

		/// <summary>
		/// The skeleton : project, pipesystem, fittings etc.
		/// </summary>
        public SingleSolver SingleSolver
        {
			get { return m_singleSolver; }
            set { m_singleSolver = value; }
        }

        /// <summary>
        /// Specification
        /// </summary>
        public Specification Specification 
        {
            get { return m_specification; }
        }

		#endregion

		#region Constructors

		public Correction(Specification specification, SingleSolver singleSolver)
		{
			m_specification = specification;
			m_singleSolver = singleSolver;
		}

		#endregion

        #region Methods

        public abstract void Modify(Solution candidate);

        protected void ModifyPairWise(Solution candidate, bool traverseWholeTree)
        {
            // Nodes are copied before the walk, so the island pass below loops over the nodes
            // present at the start, not over ones ModifyPair adds or removes.
            GraphPartNodeCollection nodes = new GraphPartNodeCollection();
            foreach (GraphPartNode node in candidate)
            {
                nodes.Add(node);
            }

            // Without this reset, visited flags left by an earlier walk would stop nodes from
            // being reached.
            candidate.ResetVisited();
			if (candidate.StartNode != null)
                ModifyRecursivePairWise(candidate, candidate.StartNode);

            // Jump off islands
            if (traverseWholeTree)
            {
                // Each node not reached from the start node begins a new walk, so disconnected
                // parts are also modified when traverseWholeTree is set.
                foreach (GraphPartNode node in nodes)
                {
                    if (!node.Visited)
                        ModifyRecursivePairWise(candidate, node);
                }
            }
        }
        protected void ModifyPairWise(Solution candidate, GraphPartNode from)
        {
            candidate.ResetVisited();
            ModifyRecursivePairWise(candidate, from);
        }

        private void ModifyRecursivePairWise(Solution candidate, GraphPartNode from)
        {
            from.Visited = true;
            for (int i = 0; i < from.NeighborsCount; i++)
            {
                GraphPartNode neighbor = from.Neighbors(i);
                // Only edges to unvisited nodes reach ModifyPair, so in a loop the closing edge is
                // skipped. For A-B-C-A walked from A the pairs are A-B and B-C, and C-A is not
                // passed.
                if (!neighbor.Visited)
                {
                    // Get the conected ports
                    int fromPort = from.Ports(i);
                    int portTo = from.NeighborPorts(i);

                    // Check the dimensions
                    ModifyPair(candidate, from, fromPort, neighbor, portTo);

                    SynchroniseThreads();

                    ModifyRecursivePairWise(candidate, neighbor);
                }
            }
        }
        private void SynchroniseThreads()
        {            
            // Suspend 0 milliseconds:
            // Wake the threads in queue, and continue other threads
            // Never blocks the current thread
            Thread.CurrentThread.Join(0);
        }

        /// <summary>
        /// Does nothing by default; a subclass overriding it gets both nodes and the port on each
        /// side of the connection.
        /// </summary>
        protected virtual void ModifyPair(Solution candidate, GraphPartNode from, int portFrom, GraphPartNode to, int portTo)
        {
        }

		#endregion
	}
}
