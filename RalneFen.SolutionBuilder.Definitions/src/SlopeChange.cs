/*
 * Carries slope change inputs between a start and an end node port: levels, slope and an apply
 * flag.
 */
namespace RalneFen.SolutionBuilder.Definitions.Solution
{
	public class SlopeChange
	//Definitions for SlopeChange in the SolutionRequest
	{
		public int StartNodeId;
		public int EndNodeId;
		public int StartPort;
		public int EndPort;
		public double BeginLevel;
		public double EndLevel;
		public double Slope;
		public bool ChangeSlope;
	}
}
