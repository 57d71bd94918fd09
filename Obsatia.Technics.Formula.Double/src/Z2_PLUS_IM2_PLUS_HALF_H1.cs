/*
 * Returns ZM2 plus IM2 plus half of H1, each 0 when missing; ZM2 50, IM2 10 and H1 40 give 80.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
	class Z2_PLUS_IM2_PLUS_HALF_H1 : IDoubleFormula
	{
		public double Evaluate(ArgumentCollection arguments)
		{
			double ZM2 = 0;
			double IM2 = 0;
			double H1 = 0;
			if (arguments.Contains("ZM2"))
				ZM2 = (double) arguments["ZM2"];
			if (arguments.Contains("IM2"))
				IM2 = (double) arguments["IM2"];
			if (arguments.Contains("H1"))
				H1 = (double)arguments["H1"];
			return ZM2 + IM2 + (H1 / 2);
		}
	} 
}
