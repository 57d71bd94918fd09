namespace RalneFen.SolutionBuilder.Definitions.Solution
{
	/// <summary>
	/// A named parameter holding both a numeric and a text value.
	/// </summary>
	public class ElementParameter
	// Definitions for collection of Parameters in Elementnode
	 {
	 	 public string Name = "";
	 	 public double NumericValue;
	 	 public string Textvalue = "";
	 }
}
