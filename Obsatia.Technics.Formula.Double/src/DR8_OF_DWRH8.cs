/*
 * Returns DR8 if present, else DWRH8, else 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class DR8_OF_DWRH8:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double DR8 = 0;
            double DWRH8 = 0;

            // DWRH8 is read only when DR8 is absent, so a present DR8 of 0 still wins.
            if (arguments.Contains("DR8")) DR8 = (double)arguments["DR8"];
            else if (arguments.Contains("DWRH8")) DWRH8 = (double)arguments["DWRH8"];

            return DR8 + DWRH8;
        }

        #endregion
    }
}
