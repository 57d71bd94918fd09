/*
 * Returns 1 when a D2 argument is present, whatever its value, and 0 otherwise.
 */
using System;
using Obsatia.Technics.Formula.Double;

namespace Obsatia.Technics.Formula.Double
{
	class HAS_TOPCONNECTOR : IDoubleFormula
	{
		public double Evaluate(ArgumentCollection arguments)
		{
			double add = 0;

			if (arguments.Contains("D2"))
			{
				add = 1;
			}

			return add;
		}

	}
}
