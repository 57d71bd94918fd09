/*
 * Returns half of the D1 argument, or 0 when D1 is missing; D1 80 gives 40.
 */
using System;
using Obsatia.Technics.Formula.Double;

namespace Obsatia.Technics.Formula.Double
{
	class HALF_D1 : IDoubleFormula
	{
		public double Evaluate(ArgumentCollection arguments)
		{
			double add = 0;

			if (arguments.Contains("D1"))
			{
				add = (double) arguments["D1"] * 0.5;
			}
			return add;
		}

	}
}
