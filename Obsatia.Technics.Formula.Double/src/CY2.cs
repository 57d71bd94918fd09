/*
 * Returns the CY2 argument as a double, or 0 when the collection lacks it.
 */
using System;
using Obsatia.Technics.Formula.Double;

namespace Obsatia.Technics.Formula.Double
{
	class CY2 : IDoubleFormula
	{
		public double Evaluate(ArgumentCollection arguments)
		{
			double add = 0;
			if (arguments.Contains("CY2"))
			{
				add = (double)arguments["CY2"];
			}
			return add;
		}

	}
}
