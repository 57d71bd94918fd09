/*
 * Returns the BXH argument if it is present, and 200 when it is absent.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
public class BXH:IDoubleFormula 
{

	public double Evaluate(ArgumentCollection arguments)
	{
		
		double retval = 200;
		
		if (arguments.Contains("BXH"))
		{
			retval = (double)arguments["BXH"];
			
		}
		
		return retval;
	}
}

}
