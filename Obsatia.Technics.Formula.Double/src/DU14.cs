/*
 * Returns a positive DOVR directly; otherwise returns DU14 (or D14 times 1.2 when DU14 is absent)
 * plus twice AD.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    internal class DU14 : IDoubleFormula
    {
        #region Methods

        #region Implementation of IDoubleFormula

        public double Evaluate(ArgumentCollection arguments)
        {
            double DOVR = 0;
            if (arguments.Contains("DOVR")) DOVR = (double)arguments["DOVR"];
            // Checking DOVR first means DU14, D14 and AD are never read when the override is
            // positive. Zero or negative values fall through.
            if (DOVR > 0) return DOVR;
            double DU14 = 0;
            if (arguments.Contains("DU14"))
                DU14 = (double)arguments["DU14"];
            else
                if (arguments.Contains("D14"))
            {
                // Example: D14 = 50, AD = 3 and no DOVR give 50 * 1.2 + 2 * 3 = 66.
                DU14 = ((double)arguments["D14"]) * 1.2;
            }

            double AD = 0;
            if (arguments.Contains("AD")) AD = (double)arguments["AD"];

            return (DU14 + 2 * AD);
        }
        #endregion

        #endregion //Methods

    }
}
