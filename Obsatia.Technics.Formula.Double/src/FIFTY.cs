/*
 * Returns the constant 50, whatever arguments are passed.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
	public class FIFTY : IDoubleFormula
	{
		public double Evaluate(ArgumentCollection arguments)
		{
			return 50;
		}
	}
}
