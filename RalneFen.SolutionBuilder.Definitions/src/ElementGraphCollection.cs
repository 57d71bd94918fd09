using System.Collections.ObjectModel;

namespace RalneFen.SolutionBuilder.Definitions.Solution
{
	/// <summary>
	/// Candidate layouts in a SolutionResult.
	/// </summary>
	public class ElementGraphCollection : Collection<ElementGraph>
	// Definitions for collection of ElementGraph
	{
	}
}
