/*
 * Returns DR9 if present, else DWRH9, else 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class DR9_OF_DWRH9:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double DR9 = 0;
            double DWRH9 = 0;

            // DWRH9 is read only when DR9 is absent, so a present DR9 of 0 still wins.
            if (arguments.Contains("DR9")) DR9 = (double)arguments["DR9"];
            else if (arguments.Contains("DWRH9")) DWRH9 = (double)arguments["DWRH9"];

            return DR9+DWRH9;
        }

        #endregion
    }
}
