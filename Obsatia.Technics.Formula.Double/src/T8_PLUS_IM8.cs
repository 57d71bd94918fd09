/*
 * Returns the sum of T8 and IM8, counting an absent argument as 0. T8 = 100 and IM8 = 15 give 115,
 * and neither present gives 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class T8_PLUS_IM8 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 0;

            if (arguments.Contains("T8"))
                result += (double)arguments["T8"];

            if (arguments.Contains("IM8"))
                result += (double)arguments["IM8"];

            return result;
        }
    }
}
