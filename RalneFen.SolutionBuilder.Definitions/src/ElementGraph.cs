/*
 * Bundles a graph's nodes, the edges linking them by node id and port, and its option settings.
 */
namespace RalneFen.SolutionBuilder.Definitions.Solution
{
	public class ElementGraph
	// Definitions for ElementGraph
	{
		public SolutionOption SolutionOption = new SolutionOption();
		public ElementNodeCollection ElementNodes = new ElementNodeCollection();
		public ElementEdgeCollection ElementEdges = new ElementEdgeCollection();
		
	}

}
