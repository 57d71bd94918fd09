/*
 * Returns 1 when the BTYP argument equals exactly 2 or 3. It returns 0 otherwise, including when
 * BTYP is missing.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    public class BTYP_BIHK:IDoubleFormula
	{

        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double retval = 0;
            double BTYP = 0;
            if (arguments.Contains("BTYP")) BTYP = (double)arguments["BTYP"];
            if (BTYP == 3 || BTYP == 2) retval = 1;
            return retval;
        }

        #endregion
    }
}
