/*
 * Clamps WD to at least 1. A missing WD, or one below 1, returns 1.0, so 0.4 gives 1 and 2.5 stays
 * 2.5.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// =IF(WD&lt;1;1;WD)
    /// </summary>
    internal class WD_1 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            if (arguments.Contains("WD"))
            {
                double val = (double)arguments["WD"];
                if (val < 1.0)
                {
                    return 1.0;
                }
                return val;
            }

            return 1.0;
        }
    }
}
