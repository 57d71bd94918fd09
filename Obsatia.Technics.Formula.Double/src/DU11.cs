/*
 * Returns a positive DOVR directly; otherwise returns DU11 (or D11 times 1.2 when DU11 is absent)
 * plus twice AD.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    internal class DU11 : IDoubleFormula
    {
        #region Methods

        #region Implementation of IDoubleFormula

        public double Evaluate(ArgumentCollection arguments)
        {
            double DU11 = 0;
            if (arguments.Contains("DU11"))
                DU11 = (double)arguments["DU11"];
            else
                if (arguments.Contains("D11"))
            {
                // Example: D11 = 50, AD = 3 and no DOVR give 50 * 1.2 + 2 * 3 = 66.
                DU11 = ((double)arguments["D11"]) * 1.2;
            }
            double DOVR = 0;
            if (arguments.Contains("DOVR")) DOVR = (double)arguments["DOVR"];
            // Only a strictly positive DOVR overrides the result. A DOVR of zero or below falls
            // through to the sum.
            if (DOVR > 0) return DOVR;
            double AD = 0;
            if (arguments.Contains("AD")) AD = (double)arguments["AD"];
            return DU11 + 2 * AD;
        }
        #endregion

        #endregion //Methods

    }
}
