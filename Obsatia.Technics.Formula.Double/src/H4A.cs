/*
 * Returns the H4A argument as given, or 100 when the collection has no such key.
 */
using System;
using Obsatia.Technics.Formula.Double;

namespace Obsatia.Technics.Formula.Double
{
	class H4A : IDoubleFormula
	{
		public double Evaluate(ArgumentCollection arguments)
		{
			double calculatedAdd = 100;
			if (arguments.Contains("H4A"))
				calculatedAdd = (double)arguments["H4A"];

			return calculatedAdd;
		}

	}
}
