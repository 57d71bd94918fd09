/*
 * Returns half of the largest of DDMP, DISO and D1, each 0 when missing; if none is positive, 200
 * is halved to 100 instead. DDMP 120 and D1 160 give 80.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
	public class HALF_DDMP_DISO : IDoubleFormula
	{
		public double Evaluate(ArgumentCollection arguments)
		{
			double calculatedAdd = 200;
			double ddmp = 0;
			double diso = 0;
			double d1 = 0;
			if (arguments.Contains("DDMP"))
			{
				ddmp = (double) arguments["DDMP"];
			}
			if (arguments.Contains("DISO"))
			{
				diso = (double) arguments["DISO"];
			}
			if (arguments.Contains("D1"))
			{
				d1 = (double)arguments["D1"];
			}
			if (((ddmp > 0) || (diso > 0)) || (d1 > 0))
			{
				calculatedAdd = Math.Max(Math.Max(ddmp, diso), d1);
			}
			return calculatedAdd / 2;
		}
	}
}
