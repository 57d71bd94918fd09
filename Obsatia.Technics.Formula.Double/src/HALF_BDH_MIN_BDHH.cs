/*
 * Returns half of what BDH_MIN_BDHH computes from the same arguments, BDH or H minus BDHH.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
	class HALF_BDH_MIN_BDHH : IDoubleFormula
	{
		public double Evaluate(ArgumentCollection arguments)
		{
			BDH_MIN_BDHH bDH_MIN_BDHH = new BDH_MIN_BDHH();
			return 0.5 * bDH_MIN_BDHH.Evaluate(arguments);
		}
	}
}
