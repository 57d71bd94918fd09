/*
 * Returns the CY3 argument as a double, or 0 when it is absent.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
	class CY3 : IDoubleFormula
	{
		public double Evaluate(ArgumentCollection arguments)
		{
			double add = 0;
			if (arguments.Contains("CY3"))
			{
				add = (double)arguments["CY3"];
			}
			return add;
		}

	}
}
