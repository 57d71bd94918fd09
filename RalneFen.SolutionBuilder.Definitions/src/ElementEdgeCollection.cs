using System.Collections.ObjectModel;

namespace RalneFen.SolutionBuilder.Definitions.Solution
{
	/// <summary>
	/// Ordered list of the edges in a graph.
	/// </summary>
	public class ElementEdgeCollection : Collection<ElementEdge>
	// Definitions for a collection of Edges in a elementgraph
	{
	}
}
