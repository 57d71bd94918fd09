/*
 * Returns a positive DOVR directly; otherwise returns DU7 (or D7 times 1.2 when DU7 is absent)
 * plus twice AD.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    internal class DU7 : IDoubleFormula
    {
        #region Methods

        #region Implementation of IDoubleFormula

        public double Evaluate(ArgumentCollection arguments)
        {
            double DOVR = 0;
            if (arguments.Contains("DOVR")) DOVR = (double)arguments["DOVR"];
            // Checking DOVR first means DU7, D7 and AD are never read when the override is
            // positive. Zero or negative values fall through.
            if (DOVR > 0) return DOVR;
            double DU7 = 0;
            if (arguments.Contains("DU7"))
                DU7 = (double)arguments["DU7"];
            else
                if (arguments.Contains("D7"))
            {
                // Example: D7 = 50, AD = 3 and no DOVR give 50 * 1.2 + 2 * 3 = 66.
                DU7 = ((double) arguments["D7"])*1.2;
            }

            double AD = 0;
            if (arguments.Contains("AD")) AD = (double) arguments["AD"];

            return DU7 + 2*AD;
        }
        #endregion

        #endregion //Methods

    }
}
