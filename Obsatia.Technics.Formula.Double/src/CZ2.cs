/*
 * Returns the CZ2 argument as a double, or 0 when it is absent.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
	class CZ2 : IDoubleFormula
	{
		public double Evaluate(ArgumentCollection arguments)
		{
			double add = 0;
			if (arguments.Contains("CZ2"))
			{
				add = (double)arguments["CZ2"];
			}
			return add;
		}

	}
}
