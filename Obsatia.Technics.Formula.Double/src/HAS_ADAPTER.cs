/*
 * Returns 1 when ADH is present and greater than 0, otherwise 0, as a flag.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
	class HAS_ADAPTER : IDoubleFormula
	{
		public double Evaluate(ArgumentCollection arguments)
		{
			double add = 0;

			if (arguments.Contains("ADH") && (double)arguments["ADH"] > 0)
			{
				add = 1;
			}

			return add;
		}

	}
}
