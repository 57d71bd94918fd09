/*
 * Returns the D21 argument as a double, or 0 when the collection lacks it.
 */
using System;
using Obsatia.Technics.Formula.Double;

namespace Obsatia.Technics.Formula.Double
{
	class D21 : IDoubleFormula
	{
		public double Evaluate(ArgumentCollection arguments)
		{
			double d21 = 0;
			if (arguments.Contains("D21"))
			{
				d21 = (double)arguments["D21"];
			}
			return d21;
		}

	}
}
