/*
 * Returns the CZ1 argument as a double, or 0 when it is absent.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
	class CZ1 : IDoubleFormula
	{
		public double Evaluate(ArgumentCollection arguments)
		{
			double add = 0;
			if (arguments.Contains("CZ1"))
			{
				add = (double)arguments["CZ1"];
			}
			return add;
		}

	}
}
