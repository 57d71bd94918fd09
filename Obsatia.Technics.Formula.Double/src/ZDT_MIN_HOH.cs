/*
 * Returns ZDT minus HOH, with ZDT 99 and HOH 0 when missing; no arguments give 99.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
	class ZDT_MIN_HOH : IDoubleFormula
	{
		public double Evaluate(ArgumentCollection arguments)
		{
			double zdt = 99;
			if (arguments.Contains("ZDT"))
			{
				zdt = (double)arguments["ZDT"];
			}
			double hoh = 0;
			if (arguments.Contains("HOH"))
			{
				hoh = (double)arguments["HOH"];
			}
			return zdt - hoh;
		}
	}
}
