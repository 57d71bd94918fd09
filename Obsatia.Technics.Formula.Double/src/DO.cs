/*
 * Returns the DO argument; when it is missing or exactly 0, D times 1.1 is used instead, so D 100
 * gives 110.
 */
using System;
using Obsatia.Technics.Formula.Double;

namespace Obsatia.Technics.Formula.Double
{
	class DO : IDoubleFormula
	{
		public double Evaluate(ArgumentCollection arguments)
		{
			double calculatedAdd = 0;
			if (arguments.Contains("DO"))
			{
				calculatedAdd = (double)arguments["DO"];
			}
			if (calculatedAdd.Equals(0))
			{
				if (arguments.Contains("D"))
					calculatedAdd = (double)arguments["D"] * 1.1;
			}
			return calculatedAdd;
		}
	}
}
