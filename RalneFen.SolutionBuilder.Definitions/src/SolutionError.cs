/*
 * Records one solution error: message, node id (-1 until set), a point and any exception.
 */
using System;

namespace RalneFen.SolutionBuilder.Definitions.Solution
{
	public class SolutionError
	// Definitions for a solution error
	{
		public string					Message = "";
		public int						NodeId = -1;
		public double					X;
		public double					Y;
		public double					Z;
		public Exception				InnerException;		
	}
}
