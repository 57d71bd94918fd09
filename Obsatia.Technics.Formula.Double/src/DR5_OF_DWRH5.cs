/*
 * Returns DR5 if present, else DWRH5, else 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class DR5_OF_DWRH5:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double DR5 = 0;
            double DWRH5 = 0;

            // DWRH5 is read only when DR5 is absent, so a present DR5 of 0 still wins.
            if (arguments.Contains("DR5")) DR5 = (double)arguments["DR5"];
            else if (arguments.Contains("DWRH5")) DWRH5 = (double)arguments["DWRH5"];

            return DR5 + DWRH5;
        }

        #endregion
    }
}
