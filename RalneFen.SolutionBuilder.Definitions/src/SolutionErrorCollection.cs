using System.Collections.ObjectModel;

namespace RalneFen.SolutionBuilder.Definitions.Solution
{
	/// <summary>
	/// Errors returned in a SolutionResult.
	/// </summary>
	public class SolutionErrorCollection : Collection<SolutionError>
	// Definitions for a collection of SolutionError
	{
	}
}
