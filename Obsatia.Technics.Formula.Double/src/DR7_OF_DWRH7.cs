/*
 * Returns DR7 if present, else DWRH7, else 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class DR7_OF_DWRH7:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double DR7 = 0;
            double DWRH7 = 0;

            // DWRH7 is read only when DR7 is absent, so a present DR7 of 0 still wins.
            if (arguments.Contains("DR7")) DR7 = (double)arguments["DR7"];
            else if (arguments.Contains("DWRH7")) DWRH7 = (double)arguments["DWRH7"];

            return DR7 + DWRH7;
        }

        #endregion
    }
}
