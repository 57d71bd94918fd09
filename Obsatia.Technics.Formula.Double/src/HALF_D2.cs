/*
 * Returns half of D2, or 0 when D2 is absent, e.g. D2 60 gives 30.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
	class HALF_D2 : IDoubleFormula
	{
		public double Evaluate(ArgumentCollection arguments)
		{
            double result = 0;
			if (arguments.Contains("D2"))
			{
				result = (double)arguments["D2"];
				result = result * 0.5;
			}

			return result;
		}
	}
}
