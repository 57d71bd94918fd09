/*
 * Returns a positive DOVR directly; otherwise returns DU13 (or D13 times 1.2 when DU13 is absent)
 * plus twice AD.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    internal class DU13 : IDoubleFormula
    {
        #region Methods

        #region Implementation of IDoubleFormula

        public double Evaluate(ArgumentCollection arguments)
        {
            double DOVR = 0;
            if (arguments.Contains("DOVR")) DOVR = (double)arguments["DOVR"];
            // Checking DOVR first means DU13, D13 and AD are never read when the override is
            // positive. Zero or negative values fall through.
            if (DOVR > 0) return DOVR;

            double DU13 = 0;
            if (arguments.Contains("DU13"))
                DU13 = (double)arguments["DU13"];
            else
                if (arguments.Contains("D13"))
            {
                // Example: D13 = 50, AD = 3 and no DOVR give 50 * 1.2 + 2 * 3 = 66.
                DU13 = ((double)arguments["D13"]) * 1.2;
            }

            double AD = 0;
            if (arguments.Contains("AD")) AD = (double)arguments["AD"];
            return (DU13 + 2 * AD);
        }
        #endregion

        #endregion //Methods

    }
}
