/*
 * Returns W3 minus 4, counting an absent W3 as 0, so the result is -4 when W3 is missing.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula("W3_MIN_4")]
    internal class W3_MIN_4 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 0;

            if (arguments.Contains("W3"))
                result = (double)arguments["W3"];

            return result - 4;
        }
    }
}
