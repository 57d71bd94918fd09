/*
 * Returns DI12 when it is supplied, otherwise derives it as D12 divided by 1.2, and returns 0 when
 * neither is present.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    internal class DI12 : IDoubleFormula
    {
        #region Methods

        #region Implementation of IDoubleFormula

        public double Evaluate(ArgumentCollection arguments)
        {
            double ret = 0;
            if (arguments.Contains("DI12"))
                ret = (double)arguments["DI12"];
            else
                if (arguments.Contains("D12"))
            {
                // Example: D12 = 60 gives 60 / 1.2 = 50. An explicit DI12 always takes precedence
                // over this derivation.
                ret = ((double)arguments["D12"]) / 1.2;
            }
            return ret;
        }
        #endregion

        #endregion //Methods

    }
}
