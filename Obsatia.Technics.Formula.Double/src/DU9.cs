/*
 * Returns a positive DOVR directly; otherwise returns DU9 (or D9 times 1.2 when DU9 is absent)
 * plus twice AD.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    internal class DU9 : IDoubleFormula
    {
        #region Methods

        #region Implementation of IDoubleFormula

        public double Evaluate(ArgumentCollection arguments)
        {
            double DOVR = 0;
            if (arguments.Contains("DOVR")) DOVR = (double)arguments["DOVR"];
            // Checking DOVR first means DU9, D9 and AD are never read when the override is
            // positive. Zero or negative values fall through.
            if (DOVR > 0) return DOVR;
            double DU9 = 0;
            if (arguments.Contains("DU9"))
                DU9 = (double)arguments["DU9"];
            else
                if (arguments.Contains("D9"))
            {
                // Example: D9 = 50, AD = 3 and no DOVR give 50 * 1.2 + 2 * 3 = 66.
                DU9 = ((double) arguments["D9"])*1.2;
            }

            double AD = 0;
            if (arguments.Contains("AD")) AD = (double) arguments["AD"];
            return DU9 + 2*AD;
        }
        #endregion

        #endregion //Methods

    }
}
