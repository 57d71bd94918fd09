/*
 * Returns LHA when given; otherwise, if L is present, a third of L minus ZM1, HBLM and FPO, each 0
 * when missing; with neither key, 0. L 400, ZM1 40, HBLM 30 and FPO 20 give 103.33.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
	public class LHA : IDoubleFormula
	{
		# region IDoubleFormula Members

		public double Evaluate(ArgumentCollection arguments)
		{
			double LHA = 0;
			double L = 0;
			double HBLM = 0;
			double FPO = 0;
			double ZM1 = 0;
			if (arguments.Contains("LHA"))
				LHA = (double)arguments["LHA"];
			else if (arguments.Contains("L"))
			{
				L = (double)arguments["L"];
				if (arguments.Contains("HBLM"))
					HBLM = (double)arguments["HBLM"];
				if (arguments.Contains("FPO"))
					FPO = (double)arguments["FPO"];
				if (arguments.Contains("ZM1"))
					ZM1 = (double)arguments["ZM1"];
				LHA = (L - ZM1 - HBLM - FPO) / 3;
			}

			return LHA;
		}
		#endregion
	}
}
