/*
 * Returns DI10 when it is supplied, otherwise derives it as D10 divided by 1.2, and returns 0 when
 * neither is present.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    internal class DI10 : IDoubleFormula
    {
        #region Methods

        #region Implementation of IDoubleFormula

        public double Evaluate(ArgumentCollection arguments)
        {
            double D10 = 0;
            if (arguments.Contains("DI10"))
                D10 = (double)arguments["DI10"];
            else
                if (arguments.Contains("D10"))
            {
                // Example: D10 = 60 gives 60 / 1.2 = 50. An explicit DI10 always takes precedence
                // over this derivation.
                D10 = ((double) arguments["D10"])/1.2;
            }
            return D10;
        }
        #endregion

        #endregion //Methods

    }
}
