/*
 * Returns half of D2 plus WD2, adding 2 in place of a missing WD2.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
	class HALF_D2_PLUS_WD2 : IDoubleFormula
	{
		public double Evaluate(ArgumentCollection arguments)
		{
            double result = 0;
			if (arguments.Contains("D2"))
			{
				result = (double)arguments["D2"];
				result = result * 0.5;
			}

			// E.g. D2 50 with WD2 3 gives 28.
			if (arguments.Contains("WD2"))
				result += (double)arguments["WD2"];
			else
				result += 2;

			return result;
		}
	}
}
