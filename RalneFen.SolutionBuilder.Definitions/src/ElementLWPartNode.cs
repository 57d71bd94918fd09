using Obsatia.Technics.Catalog;

namespace RalneFen.SolutionBuilder.Definitions.Solution
{
	/// <summary>
	/// Node payload holding a catalog LWPart.
	/// </summary>
	public class ElementLWPartNode
	// Definitions for a ElementLWPartNode element node. 
	// ElementLWPartNode contains a LWPart
	{
        public LWPart LWPart = new LWPart();
	}
}
