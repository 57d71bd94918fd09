/*
 * Returns DR14 if the collection contains it, else DWRH14, else 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class DR14_OF_DWRH14:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double DR14 = 0;
            double DWRH14 = 0;

            // DWRH14 is read only when DR14 is absent, so a present DR14 of 0 still wins.
            if (arguments.Contains("DR14")) DR14 = (double)arguments["DR14"];
            else if (arguments.Contains("DWRH14")) DWRH14 = (double)arguments["DWRH14"];

            return DR14 + DWRH14;
        }

        #endregion
    }
}
