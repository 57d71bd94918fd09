/*
 * Returns the CX2 argument as a double, or 0 when the collection lacks it.
 */
using System;
using Obsatia.Technics.Formula.Double;

namespace Obsatia.Technics.Formula.Double
{
	class CX2 : IDoubleFormula
	{
		public double Evaluate(ArgumentCollection arguments)
		{
			double add = 0;
			if (arguments.Contains("CX2"))
			{
				add = (double)arguments["CX2"];
			}
			return add;
		}

	}
}
