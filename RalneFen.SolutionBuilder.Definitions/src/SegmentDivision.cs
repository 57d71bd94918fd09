using System.Collections.ObjectModel;

namespace RalneFen.SolutionBuilder.Definitions.Solution
{
	/// <summary>
	/// Holds the segment-splitting options carried by a SolutionRequest; both fields are public and
	/// may be left unset.
	/// </summary>
	public class SegmentDivision
	// Definitions for Segment division in SolutionRequest
	{
		public double MinimumLength;
		public Collection<double> StandardLengths;
	}
}
