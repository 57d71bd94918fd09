/*
 * Returns the CX1 argument as a double, or 0 when the collection lacks it.
 */
using System;
using Obsatia.Technics.Formula.Double;

namespace Obsatia.Technics.Formula.Double
{
	class CX1 : IDoubleFormula
	{
		public double Evaluate(ArgumentCollection arguments)
		{
			double add = 0;
			if (arguments.Contains("CX1"))
			{
				add = (double)arguments["CX1"];
			}
			return add;
		}

	}
}
