/*
 * Returns the sum of SL, ZM1 and ZM2, each counted as 0 when missing; SL 100, ZM1 20 and ZM2 30
 * give 150.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
	class SLPLUSZM1PLUSZM2 : IDoubleFormula
	{
		public double Evaluate(ArgumentCollection arguments)
		{
			double SL = 0;
			double ZM1 = 0;
			double ZM2 = 0;
			if (arguments.Contains("SL"))
				SL = (double)arguments["SL"];
			if (arguments.Contains("ZM1"))
				ZM1 = (double)arguments["ZM1"];
			if (arguments.Contains("ZM2"))
				ZM2 = (double)arguments["ZM2"];
			
			return SL + ZM1 + ZM2;
		}
	}
}
