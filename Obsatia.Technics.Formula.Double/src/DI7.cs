/*
 * Returns DI7 when it is supplied, otherwise derives it as D7 divided by 1.2, and returns 0 when
 * neither is present.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    internal class DI7 : IDoubleFormula
    {
        #region Methods

        #region Implementation of IDoubleFormula

        public double Evaluate(ArgumentCollection arguments)
        { 
            double ret = 0;
            if (arguments.Contains("DI7"))
                ret = (double)arguments["DI7"];
            else
                if (arguments.Contains("D7"))
            {
                // Example: D7 = 60 gives 60 / 1.2 = 50. An explicit DI7 always takes precedence
                // over this derivation.
                ret = ((double)arguments["D7"])/1.2;
            }
            return ret;
        }
        #endregion

        #endregion //Methods

    }
}
