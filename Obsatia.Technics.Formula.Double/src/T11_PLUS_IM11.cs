/*
 * Returns the sum of T11 and IM11, counting an absent argument as 0. T11 = 100 and IM11 = 15 give
 * 115, and neither present gives 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class T11_PLUS_IM11 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 0;

            if (arguments.Contains("T11"))
                result += (double)arguments["T11"];

            if (arguments.Contains("IM11"))
                result += (double)arguments["IM11"];

            return result;
        }
    }
}
