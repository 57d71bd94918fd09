/*
 * Returns DI9 when it is supplied, otherwise derives it as D9 divided by 1.2, and returns 0 when
 * neither is present.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    internal class DI9 : IDoubleFormula
    {
        #region Methods

        #region Implementation of IDoubleFormula

        public double Evaluate(ArgumentCollection arguments)
        {
            double ret = 0;
            if (arguments.Contains("DI9"))
                ret = (double) arguments["DI9"];
            else
                if (arguments.Contains("D9"))
            {
                // Example: D9 = 60 gives 60 / 1.2 = 50. An explicit DI9 always takes precedence
                // over this derivation.
                ret = ((double) arguments["D9"])/1.2;
            }
            return ret;
        }
        #endregion

        #endregion //Methods

    }
}
