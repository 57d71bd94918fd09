/*
 * Returns half of the larger of D1 and D2, each taken as 0 when missing; D1 80 and D2 100 give 50.
 */
using System;
using Obsatia.Technics.Formula.Double;

namespace Obsatia.Technics.Formula.Double
{
	class HALF_D1_BIG : IDoubleFormula
	{
		public double Evaluate(ArgumentCollection arguments)
		{
			double add = 0;

			if (arguments.Contains("D1"))
			{
				add = (double)arguments["D1"] * 0.5;
			}
			double d2 = 0;
			if (arguments.Contains("D2"))
			{
				d2 = (double)arguments["D2"];
				if (d2 > add * 2)
					add = d2 * 0.5;
			}
			return add;
		}

	}
}
