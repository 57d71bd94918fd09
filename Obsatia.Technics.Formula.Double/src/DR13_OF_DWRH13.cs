/*
 * Returns DR13 if the collection contains it, else DWRH13, else 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class DR13_OF_DWRH13:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double DR13 = 0;
            double DWRH13 = 0;

            // DWRH13 is read only when DR13 is absent, so a present DR13 of 0 still wins.
            if (arguments.Contains("DR13")) DR13 = (double)arguments["DR13"];
            else if (arguments.Contains("DWRH13")) DWRH13 = (double)arguments["DWRH13"];
            return DR13 + DWRH13;
        }

        #endregion
    }
}
