/*
 * Returns a positive DOVR directly; otherwise returns DU12 (or D12 times 1.2 when DU12 is absent)
 * plus twice AD.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    internal class DU12 : IDoubleFormula
    {
        #region Methods

        #region Implementation of IDoubleFormula

        public double Evaluate(ArgumentCollection arguments)
        {
            double DOVR = 0;
            if (arguments.Contains("DOVR")) DOVR = (double)arguments["DOVR"];
            // Checking DOVR first means DU12, D12 and AD are never read when the override is
            // positive. Zero or negative values fall through.
            if (DOVR > 0) return DOVR;

            double DU12 = 0;
            if (arguments.Contains("DU12"))
                DU12 = (double)arguments["DU12"];
            else
                if (arguments.Contains("D12"))
            {
                // Example: D12 = 50, AD = 3 and no DOVR give 50 * 1.2 + 2 * 3 = 66.
                DU12 = ((double)arguments["D12"]) * 1.2;
            }

            double AD = 0;
            if (arguments.Contains("AD")) AD = (double)arguments["AD"];
            return (DU12 + 2 * AD);
        }
        #endregion

        #endregion //Methods

    }
}
