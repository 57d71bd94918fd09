/*
 * Returns half of D1 plus WD1, adding 2 in place of a missing WD1.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
	class HALF_D1_PLUS_WD1 : IDoubleFormula
	{
		public double Evaluate(ArgumentCollection arguments)
		{
            double result = 0;
			if (arguments.Contains("D1"))
			{
				result = (double)arguments["D1"];
				result = result * 0.5;
			}

			// E.g. D1 80 without WD1 gives 42.
			if (arguments.Contains("WD1"))
				result += (double)arguments["WD1"];
			else
				result += 2;

			return result;
		}
	}
}
