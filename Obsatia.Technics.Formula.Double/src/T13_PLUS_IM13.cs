/*
 * Returns the sum of T13 and IM13, counting an absent argument as 0. T13 = 100 and IM13 = 15 give
 * 115, and neither present gives 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class T13_PLUS_IM13 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 0;

            if (arguments.Contains("T13"))
                result += (double)arguments["T13"];

            if (arguments.Contains("IM13"))
                result += (double)arguments["IM13"];

            return result;
        }
    }
}
