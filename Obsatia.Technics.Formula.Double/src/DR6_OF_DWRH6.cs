/*
 * Returns DR6 if present, else DWRH6, else 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class DR6_OF_DWRH6:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double DR6 = 0;
            double DWRH6 = 0;

            // DWRH6 is read only when DR6 is absent, so a present DR6 of 0 still wins.
            if (arguments.Contains("DR6")) DR6 = (double)arguments["DR6"];
            else if (arguments.Contains("DWRH6")) DWRH6 = (double)arguments["DWRH6"];

            return DR6 + DWRH6;
        }

        #endregion
    }
}
