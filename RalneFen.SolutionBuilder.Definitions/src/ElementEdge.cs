namespace RalneFen.SolutionBuilder.Definitions.Solution
{
	/// <summary>
	/// Links two nodes by NodeId, naming the port used at each end.
	/// </summary>
	public class ElementEdge
	// Definitions for Edges in a elementgraph
	{
		public int NodeIdFrom;
		public int NodeIdTo;
		public int PortFrom;
		public int PortTo;
	}
}
