/*
 * Returns 0.2 times the H argument, or 10 when H is absent; H 300 gives 60.
 */
using System;
using Obsatia.Technics.Formula.Double;

namespace Obsatia.Technics.Formula.Double
{
	class Hx02 : IDoubleFormula
	{
		public double Evaluate(ArgumentCollection arguments)
		{
			double calculatedAdd = 10;

			if (arguments.Contains("H"))
				calculatedAdd = (double)arguments["H"] * 0.2;
			return calculatedAdd;
		}

	}
}
