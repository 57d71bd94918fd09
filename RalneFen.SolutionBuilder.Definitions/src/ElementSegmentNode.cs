namespace RalneFen.SolutionBuilder.Definitions.Solution
{
	/// <summary>
	/// Pipe segment payload with length, diameters and system, material and definition codes.
	/// </summary>
	public class ElementSegmentNode
	// Definitions for a segment node a ObjectType node. 
	{
		 public double 			Length;
		 public string 			PipeSystemCode = "";
		 public double 			InnerDiameter = 10d;
		 public double 			OuterDiameter = 10d;
		 public string 			PipeMaterialCode = "";
		 public string 			PipeDefinitionCode = "";
	        
       	 public bool 			Flexible;
	}
}
