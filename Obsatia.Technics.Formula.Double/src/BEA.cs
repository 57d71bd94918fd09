/*
 * Returns the BEA argument when it is present, and falls back to 20 without it.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
public class BEA:IDoubleFormula
{

	public double Evaluate(ArgumentCollection arguments)
	{
		
		double retval = 20;
		
		if (arguments.Contains("BEA"))
			retval = (double)arguments["BEA"];
		
		return retval;
	}
}

}
