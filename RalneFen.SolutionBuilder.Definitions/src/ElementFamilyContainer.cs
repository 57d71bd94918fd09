using RalneFen.Definitions;

namespace RalneFen.SolutionBuilder.Definitions.Solution
{
	/// <summary>
	/// Ties a FamilyContainerId, as held by ElementNode, to a part key and its container.
	/// </summary>
	public class ElementFamilyContainer
	//Definitions of a container for a family container guid
	{
		public int FamilyContainerId;
		public string PartKey;
		public FamilyContainer FamilyContainer = new FamilyContainer();
	}
}
