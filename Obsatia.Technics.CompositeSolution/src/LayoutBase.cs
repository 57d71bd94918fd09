/*
 * Base for layout strategies that walk a solution's node graph depth-first from a start node,
 * letting a subclass place each unvisited neighbour relative to the node it was reached from.
 */
using DecisionModel.Resultaat;
using Obsatia.Technics.Geometry;
using Obsatia.Technics.Catalog;
using SGraphPartNodeCollection = DecisionModel.Resultaat.GraphPartNodeCollection;

namespace Obsatia.Technics.CompositeSolution
{
	public abstract class LayoutBase
	{
		public abstract void MakeLayoutOf(Solution candidate);

		/// <summary>
		/// Clears every visited flag first; stale flags from an earlier walk would otherwise stop
		/// this recursion early.
		/// </summary>
		protected void StartRecursion(Solution candidate, GraphPartNode from)
		{
			candidate.ResetVisited();
		   DoRecursion(candidate, from);
		}

		private void DoRecursion(Solution candidate, GraphPartNode from)
		{
		   from.Visited = true;
		   for (int i = 0; i < from.NeighborsCount; i++)
			{
				GraphPartNode to = from.Neighbors(i);
				if (to.Visited) continue; // this overlaps MakeLayoutPairWise
				int portFrom = from.Ports(i);
				int portTo = from.NeighborPorts(i);
				// A false result skips this neighbour, so the walk does not go past it from here.
				if (!MakeLayoutPairWise(candidate, from, portFrom, to, portTo)) continue;
				DoRecursion(candidate, to);
			}
		}
		protected virtual bool MakeLayoutPairWise(Solution candidate, GraphPartNode from, int portFrom, GraphPartNode to, int portTo)
		{
			return true;
		}

		public static double MaximalConnectorDistance()
		{
			return 1;
		}
		public static double MinimalSegmentLength()
		{
			return 0.01;
		}
	}
}
