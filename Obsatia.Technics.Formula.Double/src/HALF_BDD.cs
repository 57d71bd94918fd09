/*
 * Returns half of BDD, or 10 when BDD is absent, from the default of 20.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
	public class HALF_BDD : IDoubleFormula
	{
		public double Evaluate(ArgumentCollection arguments)
		{
			double result = 20;
			if (arguments.Contains("BDD"))
				result = (double)arguments["BDD"];

			return result/2;
		}
	}
}
