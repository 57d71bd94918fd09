/*
 * Returns LMA when given, even a 0; otherwise, with L present, two thirds of L minus ZM1, HBLM and
 * FPO, each 0 when absent; else 0. L 400, ZM1 40, HBLM 30 and FPO 20 give 206.67.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
	public class LMA : IDoubleFormula
	{
		# region IDoubleFormula Members

		public double Evaluate(ArgumentCollection arguments)
		{
			double lma = 0;
			double length = 0;
			double hblm = 0;
			double fpo = 0;
			double zm1 = 0;
			if (arguments.Contains("LMA"))
				lma = (double)arguments["LMA"];
			else if (arguments.Contains("L"))
			{
				length = (double)arguments["L"];
				if (arguments.Contains("HBLM"))
					hblm = (double)arguments["HBLM"];
				if (arguments.Contains("FPO"))
					fpo = (double)arguments["FPO"];
				if (arguments.Contains("ZM1"))
					zm1 = (double)arguments["ZM1"];
				lma = (length - zm1 - hblm - fpo) * 2 / 3;
			}

			return lma;
		}
		#endregion
	}
}
