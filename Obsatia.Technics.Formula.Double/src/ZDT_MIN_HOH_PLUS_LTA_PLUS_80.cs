/*
 * Returns ZDT minus HOH plus LTA plus 80, each argument 0 when missing, unlike the 99 in
 * ZDT_MIN_HOH; ZDT 99, HOH 0 and LTA 96 give 275.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
	class ZDT_MIN_HOH_PLUS_LTA_PLUS_80 : IDoubleFormula
	{
		public double Evaluate(ArgumentCollection arguments)
		{
			double zdt = 0;
			double hoh = 0;
			double lta = 0;
			double result = 0;
			if (arguments.Contains("ZDT"))
				zdt = (double)arguments["ZDT"];
			if (arguments.Contains("LTA"))
				lta = (double)arguments["LTA"];
			if (arguments.Contains("HOH"))
				hoh = (double)arguments["HOH"];
			result = zdt - hoh + lta + 80;		
			return result;
		}
	}
}
