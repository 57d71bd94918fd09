/*
 * Returns half of D2, replaced by half of D1 when D1 is present and less than D2.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
	class HALF_D2_SMALL : IDoubleFormula
	{
		public double Evaluate(ArgumentCollection arguments)
		{
            double result = 0;
			if (arguments.Contains("D2"))
			{
				result = (double)arguments["D2"];
				result = result * 0.5;
			}

			if (arguments.Contains("D1"))
			{
				double d1 = (double)arguments["D1"];
				// Doubling restores full D2, e.g. D2 80, D1 60 gives 30.
				if (d1 < (result*2))
					result = d1 * 0.5;
			}

			return result;
		}
	}
}
