/*
 * Returns DI13 when it is supplied, otherwise derives it as D13 divided by 1.2, and returns 0 when
 * neither is present.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    internal class DI13 : IDoubleFormula
    {
        #region Methods

        #region Implementation of IDoubleFormula

        public double Evaluate(ArgumentCollection arguments)
        {
            double ret = 0;
            if (arguments.Contains("DI13"))
                ret = (double)arguments["DI13"];
            else
                if (arguments.Contains("D13"))
            {
                // Example: D13 = 60 gives 60 / 1.2 = 50. An explicit DI13 always takes precedence
                // over this derivation.
                ret = ((double)arguments["D13"]) / 1.2;
            }
            return ret;
        }
        #endregion

        #endregion //Methods

    }
}
