/*
 * Returns DR2 if present, else DWRH2, else 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class DR2_OF_DWRH2:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double DR2 = 0;
            double DWRH2 = 0;

            // DWRH2 is read only when DR2 is absent, so a present DR2 of 0 still wins.
            if (arguments.Contains("DR2")) DR2 = (double)arguments["DR2"];
            else if (arguments.Contains("DWRH2")) DWRH2 = (double)arguments["DWRH2"];

            return DR2 + DWRH2;
        }

        #endregion
    }
}
