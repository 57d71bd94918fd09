/*
 * Returns half of HDM, where a missing or zero HDM is replaced by 50, giving 25; HDM 80 gives 40.
 */
using System;
using Obsatia.Technics.Formula.Double;

namespace Obsatia.Technics.Formula.Double
{
	class HALF_HDM : IDoubleFormula
	{
		public double Evaluate(ArgumentCollection arguments)
		{
			double calculatedAdd = 50;
			if (arguments.Contains("HDM"))
			{
				calculatedAdd = (double)arguments["HDM"];
			}
			if (calculatedAdd == 0)
			{
				calculatedAdd = 50;
			}
			return calculatedAdd / 2;
		}
	}
}
