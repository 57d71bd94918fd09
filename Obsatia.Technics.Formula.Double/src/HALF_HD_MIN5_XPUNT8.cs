/*
 * Returns (HD / 2 − 5) times 0.9, with HD defaulting to 50 when absent; HD 100 gives 40.5.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
	class HALF_HD_MIN5_XPUNT8 : IDoubleFormula
	{
		public double Evaluate(ArgumentCollection arguments)
		{
			double calculatedAdd = 50;
			if (arguments.Contains("HD"))
			{
				calculatedAdd = (double)arguments["HD"];
			}
			return ((calculatedAdd / 2) - 5) * 0.9;
		}
	}
}
