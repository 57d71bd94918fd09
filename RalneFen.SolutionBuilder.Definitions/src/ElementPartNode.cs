using Obsatia.Technics.Catalog;

namespace RalneFen.SolutionBuilder.Definitions.Solution
{
	/// <summary>
	/// Node payload holding a catalog Part.
	/// </summary>
	public class ElementPartNode
	// Definitions for a ObjectType element node. 
	// ObjectType contains a part reference.
	{
        public Part 					Part = new Part();
	}
}
