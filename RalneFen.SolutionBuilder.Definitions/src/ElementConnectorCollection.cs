using System.Collections.ObjectModel;

namespace RalneFen.SolutionBuilder.Definitions.Solution
{
	/// <summary>
	/// Ordered, index-based list of a node's connectors.
	/// </summary>
	public class ElementConnectorCollection : Collection<ElementConnector>
	//Definitions for collection of connectors in a element node 
	{
	}
}
