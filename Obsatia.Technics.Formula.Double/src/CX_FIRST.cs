/*
 * Returns the first argument present among CX1, CX2 and CX3, in that order, even if its value is
 * 0; none present gives 0.
 */
using System;
using Obsatia.Technics.Formula.Double;

namespace Obsatia.Technics.Formula.Double
{
	class CX_FIRST : IDoubleFormula
	{
		public double Evaluate(ArgumentCollection arguments)
		{
			double add = 0;
			for (int i = 1; i <= 3; i++)
			{
				if (arguments.Contains(string.Format("CX{0}", i)))
				{
					add = (double)arguments[string.Format("CX{0}", i)];
					break;
				}
			}
			return add;
		}

	}
}
