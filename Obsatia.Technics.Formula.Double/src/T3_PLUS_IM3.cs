/*
 * Returns the sum of T3 and IM3, counting an absent argument as 0. T3 = 100 and IM3 = 15 give 115,
 * and neither present gives 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class T3_PLUS_IM3 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 0;

            if (arguments.Contains("T3"))
                result += (double)arguments["T3"];

            if (arguments.Contains("IM3"))
                result += (double)arguments["IM3"];

            return result;
        }
    }
}
