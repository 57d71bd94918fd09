/*
 * Returns DR3 if present, else DWRH3, else 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class DR3_OF_DWRH3:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double DR3 = 0;
            double DWRH3 = 0;

            // DWRH3 is read only when DR3 is absent, so a present DR3 of 0 still wins.
            if (arguments.Contains("DR3")) DR3 = (double)arguments["DR3"];
            else if (arguments.Contains("DWRH3")) DWRH3 = (double)arguments["DWRH3"];

            return DR3 + DWRH3;
        }

        #endregion
    }
}
