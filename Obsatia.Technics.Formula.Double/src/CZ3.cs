/*
 * Returns the CZ3 argument as a double, or 0 when it is absent.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
	class CZ3 : IDoubleFormula
	{
		public double Evaluate(ArgumentCollection arguments)
		{
			double add = 0;
			if (arguments.Contains("CZ3"))
			{
				add = (double)arguments["CZ3"];
			}
			return add;
		}

	}
}
