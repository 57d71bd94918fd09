/*
 * Returns DR11 if the collection contains it, else DWRH11, else 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class DR11_OF_DWRH11:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double DR11 = 0;
            double DWRH11 = 0;

            // DWRH11 is read only when DR11 is absent, so a present DR11 of 0 still wins.
            if (arguments.Contains("DR11")) DR11 = (double)arguments["DR11"];
            else if (arguments.Contains("DWRH11")) DWRH11 = (double)arguments["DWRH11"];

            return DR11 + DWRH11;
        }

        #endregion
    }
}
