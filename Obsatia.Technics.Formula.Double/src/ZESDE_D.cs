/*
 * Returns a sixth of the D argument, or 0 when D is missing.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
	class ZESDE_D : IDoubleFormula
	{
		public double Evaluate(ArgumentCollection arguments)
		{
			double D = 0;
			if (arguments.Contains("D"))
			{
				D = (double)arguments["D"];
			}
			return D / 6;
		}
	}
}
