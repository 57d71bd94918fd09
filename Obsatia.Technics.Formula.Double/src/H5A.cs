/*
 * Returns H5A; when it is missing or exactly 0, uses 0.2 times H, or 20 if H is also absent, so H
 * 300 gives 60.
 */
using System;
using Obsatia.Technics.Formula.Double;

namespace Obsatia.Technics.Formula.Double
{
	class H5A : IDoubleFormula
	{
		public double Evaluate(ArgumentCollection arguments)
		{
			double calculatedAdd = 0;
			if (arguments.Contains("H5A"))
				calculatedAdd = (double)arguments["H5A"];

			if (calculatedAdd.Equals(0))
			{
				if (arguments.Contains("H"))
					calculatedAdd = (double)arguments["H"] * 0.2;
				else
					calculatedAdd = 20;
			}
			return calculatedAdd;
		}

	}
}
