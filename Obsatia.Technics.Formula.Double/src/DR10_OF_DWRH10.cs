/*
 * Returns DR10 if the collection contains it, else DWRH10, else 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class DR10_OF_DWRH10:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double DR10=0;
            double DWRH10=0;

            // DWRH10 is read only when DR10 is absent, so a present DR10 of 0 still wins.
            if (arguments.Contains("DR10")) DR10 = (double)arguments["DR10"];
            else if (arguments.Contains("DWRH10")) DWRH10 = (double)arguments["DWRH10"];

            return DR10 + DWRH10;
        }

        #endregion
    }
}
