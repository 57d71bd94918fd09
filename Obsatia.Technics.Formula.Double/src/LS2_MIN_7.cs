/*
 * Returns LS2 minus 7, with LS2 defaulting to 13, so a missing LS2 gives 6.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    class LS2_MIN_7 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 13.0;

            if (arguments.Contains("LS2"))
            {
                result = (double)arguments["LS2"];
            }

            return result - 7;
        }
    }
}
