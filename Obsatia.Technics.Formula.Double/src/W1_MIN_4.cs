/*
 * Returns W1 minus 4, counting an absent W1 as 0, so the result is -4 when W1 is missing.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula("W1_MIN_4")]
    internal class W1_MIN_4 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 0;

            if (arguments.Contains("W1"))
                result = (double)arguments["W1"];

            return result - 4;
        }
    }
}
