/*
 * Returns LS1 minus 7, with LS1 defaulting to 13, so a missing LS1 gives 6.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    class LS1_MIN_7 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 13.0;

            if (arguments.Contains("LS1"))
            {
                result = (double)arguments["LS1"];
            }

            return result - 7;
        }
    }
}
