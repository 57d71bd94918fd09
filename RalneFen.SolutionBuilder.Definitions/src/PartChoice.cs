using Obsatia.Technics.Catalog;

namespace RalneFen.SolutionBuilder.Definitions.Solution
{
	/// <summary>
	/// Part option passed with a SolutionRequest.
	/// </summary>
	public class PartChoice
	// Definitions for a choice of Parts
	{        
        public LWPart		LWPart;
    }
}
