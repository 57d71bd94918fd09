/*
 * Returns half of the H argument, or 0 when H is not in the collection.
 */
using System;
using Obsatia.Technics.Formula.Double;

namespace Obsatia.Technics.Formula.Double
{
	class HALF_H : IDoubleFormula
	{
		public double Evaluate(ArgumentCollection arguments)
		{
			double h = 0;

			if (arguments.Contains("H"))
                h = (double)arguments["H"];
			return h / 2;
		}
	}
}
