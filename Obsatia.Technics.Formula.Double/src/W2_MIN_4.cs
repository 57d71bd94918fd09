/*
 * Returns W2 minus 4, counting an absent W2 as 0, so the result is -4 when W2 is missing.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula("W2_MIN_4")]
    internal class W2_MIN_4 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 0;

            if (arguments.Contains("W2"))
                result = (double)arguments["W2"];

            return result - 4;
        }
    }
}
