/*
 * Returns 0.6 times the D argument, or 10 when D is absent; D 100 gives 60.
 */
using System;
using Obsatia.Technics.Formula.Double;

namespace Obsatia.Technics.Formula.Double
{
	class Dx06 : IDoubleFormula
	{
		public double Evaluate(ArgumentCollection arguments)
		{
			double calculatedAdd = 10;

			if (arguments.Contains("D"))
			{
				calculatedAdd = (double)arguments["D"] * 0.6;
			}
			return calculatedAdd;
		}

	}
}
