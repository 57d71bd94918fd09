/*
 * Packs the inputs of a solution call: a type index, an element graph created empty, and a part
 * choice, flow direction point, slope change and segment division that stay null unless set.
 * SolutionTypeIndex runs from Default at 0 to BranchSolution at 6.
 */
using Obsatia.Technics.Geometry;

namespace RalneFen.SolutionBuilder.Definitions.Solution
{
	public class SolutionRequest
	// Definitions for a SolutionRequest
	{
		public bool						UseUOLContent;
		public int 						SolutionTypeIndex;		
		public PartChoice 				PartChoice;
		public ElementGraph 			ElementGraph = new ElementGraph();
		public Point 					FlowDirectionPoint;
		public SlopeChange 				SlopeChange;
		public SegmentDivision 			SegmentDivision;

	}
	
		
	// Enumereations for SolutionType
	public enum SolutionTypeIndex
	{
		Default,
		ElbowSolution,
		CouplingSolution,
		TeeSolution,
		SplitSegments,
		ChangeSlope,
		BranchSolution
			
	}
}
