/*
 * Adds the HOH and LTA arguments, counting each missing one as 0, so LTA = 30 alone gives 30 and
 * both absent give 0.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    class LTA_PLUS_HOH : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double HOH = 0.0;
            double LTA = 0.0;

            double valueReturn = 0.0;

            if (arguments.Contains("LTA"))
                LTA = (double)arguments["LTA"];

            if (arguments.Contains("HOH"))
                HOH = (double)arguments["HOH"];

            valueReturn = HOH + LTA;

            return valueReturn;
        }
    }
}
