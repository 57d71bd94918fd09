/*
 * Adds BISTR to half of B1, counting missing arguments as 0. For example, BISTR 12 and B1 30 give
 * 12 + 15 = 27.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class BISTR_PLUS_HALF_B1:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double retval=0;
            double B1=0;
            if (arguments.Contains("BISTR")) retval = (double) arguments["BISTR"];
            if (arguments.Contains("B1")) B1 = (double)arguments["B1"];
            // Division binds before addition, so only B1 is halved.
            return retval + B1 / 2;
            
        }

        #endregion
    }
}
