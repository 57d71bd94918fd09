/*
 * Returns DI11 when it is supplied, otherwise derives it as D11 divided by 1.2, and returns 0 when
 * neither is present.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    internal class DI11 : IDoubleFormula
    {
        #region Methods

        #region Implementation of IDoubleFormula

        public double Evaluate(ArgumentCollection arguments)
        {
            double ret = 0;
            if (arguments.Contains("DI11"))
                ret = (double)arguments["DI11"];
            else
                if (arguments.Contains("D11"))
            {
                // Example: D11 = 60 gives 60 / 1.2 = 50. An explicit DI11 always takes precedence
                // over this derivation.
                ret = ((double)arguments["D11"]) / 1.2;
            }
            return ret;
        }
        #endregion

        #endregion //Methods

    }
}
