/*
 * Returns half of the first positive value among D1, D2 and D3; if none is positive, half of the
 * last present one, or 0 when none exists.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
	class HALF_D_FIRST : IDoubleFormula
	{
		public double Evaluate(ArgumentCollection arguments)
		{
			double add = 0;
			for (int i = 1; i <= 3; i++)
			{
				if (arguments.Contains(string.Format("D{0}", i)))
				{
					add = (double)arguments[string.Format("D{0}", i)] * 0.5;
					if (add > 0)
					{
						break;
					}
				}
			}
			return add;
		}

	}
}
