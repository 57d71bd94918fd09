/*
 * Returns the first of CZ1, CZ2 and CZ3 found in the arguments, even a 0, or 0 if none is.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
	class CZ_FIRST : IDoubleFormula
	{
		public double Evaluate(ArgumentCollection arguments)
		{
			double add = 0;
			for (int i = 1; i <= 3; i++)
			{
				if (arguments.Contains(string.Format("CZ{0}", i)))
				{
					add = (double)arguments[string.Format("CZ{0}", i)];
					break;
				}
			}
			return add;
		}

	}
}
