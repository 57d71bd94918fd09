/*
 * Returns a positive DOVR directly; otherwise returns DU8 (or D8 times 1.2 when DU8 is absent)
 * plus twice AD.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    internal class DU8 : IDoubleFormula
    {
        #region Methods

        #region Implementation of IDoubleFormula

        public double Evaluate(ArgumentCollection arguments)
        {
            double DOVR = 0;
            if (arguments.Contains("DOVR")) DOVR = (double)arguments["DOVR"];
            // Checking DOVR first means DU8, D8 and AD are never read when the override is
            // positive. Zero or negative values fall through.
            if (DOVR > 0) return DOVR;
            double DU8 = 0;
            if (arguments.Contains("DU8"))
                DU8 = (double)arguments["DU8"];
            else
                if (arguments.Contains("D8"))
            {
                // Example: D8 = 50, AD = 3 and no DOVR give 50 * 1.2 + 2 * 3 = 66.
                DU8 = ((double)arguments["D8"]) * 1.2;
            }

            double AD = 0;
            if (arguments.Contains("AD")) AD = (double)arguments["AD"];

            return DU8 + 2 * AD;
        }
        #endregion

        #endregion //Methods

    }
}
