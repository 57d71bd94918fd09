/*
 * Returns DI14 when it is supplied, otherwise derives it as D14 divided by 1.2, and returns 0 when
 * neither is present.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    internal class DI14 : IDoubleFormula
    {
        #region Methods

        #region Implementation of IDoubleFormula

        public double Evaluate(ArgumentCollection arguments)
        {
            double ret = 0;
            if (arguments.Contains("DI14"))
                ret = (double)arguments["DI14"];
            else
                if (arguments.Contains("D14"))
            {
                // Example: D14 = 60 gives 60 / 1.2 = 50. An explicit DI14 always takes precedence
                // over this derivation.
                ret = ((double) arguments["D14"])/1.2;
            }
            return ret;
        }
        #endregion

        #endregion //Methods

    }
}
