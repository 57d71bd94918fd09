using System.Collections.ObjectModel;

namespace RalneFen.SolutionBuilder.Definitions.Solution
{
	/// <summary>
	/// Family containers returned with a SolutionResult.
	/// </summary>
	public class ElementFamilyContainerCollection : Collection<ElementFamilyContainer>
	//Definitions of a collection of containes for a family container guid
	{
	}
}
