/*
 * Returns BDH minus BDHH; when BDH is missing or exactly 0, H takes its place, so BDH 0, H 200 and
 * BDHH 20 give 180.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
	class BDH_MIN_BDHH : IDoubleFormula
	{
		public double Evaluate(ArgumentCollection arguments)
		{
			double bdh = 0;
			if (arguments.Contains("BDH"))
			{
				bdh = (double)arguments["BDH"];
			}
			if (bdh.Equals(0))
			{
				if (arguments.Contains("H"))
				{
					bdh = (double)arguments["H"];
				}
			}
			if (arguments.Contains("BDHH"))
			{
				bdh -= (double)arguments["BDHH"];
			}
			return bdh;
		}
	}
}
