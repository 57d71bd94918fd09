/*
 * Returns 0.8 times the L argument, or 0 when L is absent; L 500 gives 400.
 */
using System;
using Obsatia.Technics.Formula.Double;

namespace Obsatia.Technics.Formula.Double
{
	public class Lx08 : IDoubleFormula
	{
		public double Evaluate(ArgumentCollection arguments)
		{
			double calculatedAdd = 0;
			if (arguments.Contains("L"))
				calculatedAdd = (double)arguments["L"] * 0.8;
			return calculatedAdd;
		}

	}
}
