/*
 * Returns half of HD minus 5, with HD defaulting to 50 only when absent; HD 100 gives 45.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
	class HALF_HD_MIN5 : IDoubleFormula
	{
		public double Evaluate(ArgumentCollection arguments)
		{
			double calculatedAdd = 50;
			if (arguments.Contains("HD"))
			{
				calculatedAdd = (double)arguments["HD"];
			}


			return (calculatedAdd / 2) - 5;
		}
	}
}
