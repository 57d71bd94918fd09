/*
 * Returns DR1 if present, else DWRH1, else 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class DR1_OF_DWRH1:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double DR1 = 0;
            double DWRH1 = 0;

            // DWRH1 is read only when DR1 is absent, so a present DR1 of 0 still wins.
            if (arguments.Contains("DR1")) DR1 = (double)arguments["DR1"];
            else if (arguments.Contains("DWRH1")) DWRH1 = (double)arguments["DWRH1"];

            return DR1 + DWRH1;
        }

        #endregion
    }
}
