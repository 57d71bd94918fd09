/*
 * Returns the sum of T9 and IM9, counting an absent argument as 0. T9 = 100 and IM9 = 15 give 115,
 * and neither present gives 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class T9_PLUS_IM9 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 0;

            if (arguments.Contains("T9"))
                result += (double)arguments["T9"];

            if (arguments.Contains("IM9"))
                result += (double)arguments["IM9"];

            return result;
        }
    }
}
