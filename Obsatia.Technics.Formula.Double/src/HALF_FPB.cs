/*
 * Returns half of FPB, with FPB taken as 2 when absent, so the default result is 1.
 */
using System;
using Obsatia.Technics.Formula.Double;

namespace Obsatia.Technics.Formula.Double
{
	class HALF_FPB : IDoubleFormula
	{
		public double Evaluate(ArgumentCollection arguments)
		{
			double calculatedAdd = 2;
			if (arguments.Contains("FPB"))
				calculatedAdd = (double)arguments["FPB"];

			return calculatedAdd / 2;
		}
	}
}
