/*
 * Returns half of D1, adding EXC only when VTYP equals exactly 2; absent values count as zero.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
	class HALF_D1_PLUS_HEXC : IDoubleFormula
	{
		public double Evaluate(ArgumentCollection arguments)
		{
            double result = 0;
			if (arguments.Contains("D1"))
			{
				result = (double)arguments["D1"];
				result = result * 0.5;
			}

			double vtyp = 0;
			if (arguments.Contains("VTYP"))
				vtyp += (double)arguments["VTYP"];

			// Exact comparison, e.g. D1 100, VTYP 2, EXC 5 gives 55.
			if (vtyp.Equals(2))
			{
				if (arguments.Contains("EXC"))
					result += (double)arguments["EXC"];
			}

			return result;
		}
	}
}
