using System.Collections.ObjectModel;

namespace RalneFen.SolutionBuilder.Definitions.Solution
{
	/// <summary>
	/// Parameters of a general node.
	/// </summary>
	public class ElementParameterCollection : Collection<ElementParameter>
	// Definitions for collection Parameters in Elementnode
	{
	}
}
