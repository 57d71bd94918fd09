/*
 * Returns a positive DOVR directly; otherwise returns DU10 (or D10 times 1.2 when DU10 is absent)
 * plus twice AD.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    internal class DU10 : IDoubleFormula
    {
        #region Methods

        #region Implementation of IDoubleFormula

        public double Evaluate(ArgumentCollection arguments)
        {

            double DU10 = 0;
            if (arguments.Contains("DU10"))
                DU10 = (double)arguments["DU10"];
            else
                if (arguments.Contains("D10"))
                {
                    // Example: D10 = 50, AD = 3 and no DOVR give 50 * 1.2 + 2 * 3 = 66.
                    DU10 = ((double)arguments["D10"]) * 1.2;
                }

            double DOVR = 0;
            if (arguments.Contains("DOVR")) DOVR = (double)arguments["DOVR"];
            // Only a strictly positive DOVR overrides the result. A DOVR of zero or below falls
            // through to the sum.
            if (DOVR > 0) return DOVR;
            double AD = 0;
            if (arguments.Contains("AD")) AD = (double)arguments["AD"];
            return DU10 + 2 * AD;
        }
        #endregion

        #endregion //Methods

    }
}
