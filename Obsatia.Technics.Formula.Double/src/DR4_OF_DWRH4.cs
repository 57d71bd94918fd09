/*
 * Returns DR4 if present, else DWRH4, else 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class DR4_OF_DWRH4:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double DR4 = 0;
            double DWRH4 = 0;

            // DWRH4 is read only when DR4 is absent, so a present DR4 of 0 still wins.
            if (arguments.Contains("DR4")) DR4 = (double)arguments["DR4"];
            else if (arguments.Contains("DWRH4")) DWRH4 = (double)arguments["DWRH4"];

            return DR4 + DWRH4;
        }

        #endregion
    }
}
