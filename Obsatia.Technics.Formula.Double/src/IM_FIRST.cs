/*
 * Returns the first argument present among IM1 through IM14, checked in ascending order, even a 0;
 * none present gives 0.
 */
using System;
using Obsatia.Technics.Formula.Double;

namespace Obsatia.Technics.Formula.Double
{
	class IM_FIRST : IDoubleFormula
	{
		public double Evaluate(ArgumentCollection arguments)
		{
			double im = 0;
			for (int i = 1; i < 15; i++)
			{
				if (arguments.Contains(string.Format("IM{0}", i)))
				{
					im = (double)arguments[string.Format("IM{0}", i)];
					break;
				}
			}
			return im;
		}

	}
}
