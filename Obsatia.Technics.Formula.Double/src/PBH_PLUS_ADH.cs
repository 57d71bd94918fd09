/*
 * Returns PBH plus ADH, with PBH 2 and ADH 0 when missing; PBH 30 and ADH 10 give 40.
 */
using System;
using Obsatia.Technics.Formula.Double;

namespace Obsatia.Technics.Formula.Double
{
	class PBH_PLUS_ADH : IDoubleFormula
	{
		public double Evaluate(ArgumentCollection arguments)
		{
			double pbh = 2;
			double adh = 0;
			if (arguments.Contains("PBH"))
				pbh = (double)arguments["PBH"];
			if (arguments.Contains("ADH"))
				adh = (double)arguments["ADH"];

			return pbh + adh;
		}
	}
}
