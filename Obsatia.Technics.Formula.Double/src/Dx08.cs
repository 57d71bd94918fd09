/*
 * Returns 0.8 times the D argument, or 10 when D is absent; D 100 gives 80.
 */
using System;
using Obsatia.Technics.Formula.Double;

namespace Obsatia.Technics.Formula.Double
{
	class Dx08 : IDoubleFormula
	{
		public double Evaluate(ArgumentCollection arguments)
		{
			double calculatedAdd = 10;

			if (arguments.Contains("D"))
			{
				calculatedAdd = (double)arguments["D"] * 0.8;
			}
			return calculatedAdd;
		}

	}
}
