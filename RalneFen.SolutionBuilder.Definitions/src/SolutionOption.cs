/*
 * Index and ElbowIndex are plain ints; the two enums below name values starting at 0, with Default
 * as 0.
 */
using System;

namespace RalneFen.SolutionBuilder.Definitions.Solution
{
	public class SolutionOption
	// Definitions for SolutionOption
	{
		public int 				Index;
		public int 				ElbowIndex;
	}

	// Enumereations for SolutionOption
	public enum SolutionOptionIndex	
	{			
		Default,
		Orthogonal,
		Oblique
	}

	public enum SolutionOptionElbowIndex 
	{
		Default,
		Collection
	}
}
