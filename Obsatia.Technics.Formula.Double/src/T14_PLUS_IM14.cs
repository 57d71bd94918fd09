/*
 * Returns the sum of T14 and IM14, counting an absent argument as 0. T14 = 100 and IM14 = 15 give
 * 115, and neither present gives 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class T14_PLUS_IM14 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 0;

            if (arguments.Contains("T14"))
                result += (double)arguments["T14"];

            if (arguments.Contains("IM14"))
                result += (double)arguments["IM14"];

            return result;
        }
    }
}
