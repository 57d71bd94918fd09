namespace RalneFen.SolutionBuilder.Definitions.Solution
{
	/// <summary>
	/// Holds a family name, type and parameters for nodes that carry no catalog part.
	/// </summary>
	public class ElementGeneralNode
	// Definitions for a non ObjectType node in a ElementGraph
	{
		public string FamilyName = "";
		public string FamilyType = "";
		public ElementParameterCollection ElementParameters = new ElementParameterCollection();
	}
}
