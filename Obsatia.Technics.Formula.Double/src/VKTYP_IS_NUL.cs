/*
 * Returns 1 when VKTYP is missing or exactly 0, and 0 for any other value, as a flag.
 */
using System;
using Obsatia.Technics.Formula.Double;

namespace Obsatia.Technics.Formula.Double
{
	class VKTYP_IS_NUL : IDoubleFormula
	{
        # region IDoubleFormula Members
		public double Evaluate(ArgumentCollection arguments)
		{
			double VKTYP = 0;
			if( arguments.Contains("VKTYP") )
				VKTYP = (double) arguments["VKTYP"];
			return VKTYP == 0 ? 1 : 0;
		}
        #endregion
	}
}
