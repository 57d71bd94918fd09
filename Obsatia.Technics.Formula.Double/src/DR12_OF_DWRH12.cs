/*
 * Returns DR12 if the collection contains it, else DWRH12, else 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class DR12_OF_DWRH12:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double DR12=0;
            double DWRH12=0;

            // DWRH12 is read only when DR12 is absent, so a present DR12 of 0 still wins.
            if (arguments.Contains("DR12")) DR12 = (double)arguments["DR12"];
            else if (arguments.Contains("DWRH12")) DWRH12 = (double)arguments["DWRH12"];

            return DR12 + DWRH12;
        }

        #endregion
    }
}
