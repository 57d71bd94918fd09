/*
 * Returns 1 only when PBTYP is present and positive and both PBB and PBH are present and nonzero;
 * any other combination gives 0.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
	class HAS_PLENUM : IDoubleFormula
	{
		public double Evaluate(ArgumentCollection arguments)
		{
			double add = 0;

			if (arguments.Contains("PBTYP"))
			{
				double pbb = arguments.Contains("PBB") ? (double)arguments["PBB"] : 0;
				double pbh = arguments.Contains("PBH") ? (double)arguments["PBH"] : 0;
				add = (double)arguments["PBTYP"] > 0 ? 1 : 0;
				if (pbb == 0 || pbh == 0)
					add = 0;
			}
			return add;
		}
	}
}
