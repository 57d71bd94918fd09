/*
 * Returns DI8 when it is supplied, otherwise derives it as D8 divided by 1.2, and returns 0 when
 * neither is present.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    internal class DI8 : IDoubleFormula
    {
        #region Methods

        #region Implementation of IDoubleFormula

        public double Evaluate(ArgumentCollection arguments)
        {
            double ret = 0;
            if (arguments.Contains("DI8"))
                ret = (double)arguments["DI8"];
            else
                if (arguments.Contains("D8"))
            {
                // Example: D8 = 60 gives 60 / 1.2 = 50. An explicit DI8 always takes precedence
                // over this derivation.
                ret = ((double)arguments["D8"]) / 1.2;
            }
            return ret;
        }
        #endregion

        #endregion //Methods

    }
}
