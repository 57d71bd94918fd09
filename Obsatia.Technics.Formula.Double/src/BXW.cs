/*
 * Returns the BXW argument when it is present, and otherwise the fixed value 300.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
public class BXW:IDoubleFormula
{
	public double Evaluate(ArgumentCollection arguments)
	{
		
		double retval = 300;
		if (arguments.Contains("BXW"))
			retval = (double)arguments["BXW"];
		return retval;
	}
}

}
