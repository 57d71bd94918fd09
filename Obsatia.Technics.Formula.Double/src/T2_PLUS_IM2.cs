/*
 * Returns the sum of T2 and IM2, counting an absent argument as 0. T2 = 100 and IM2 = 15 give 115,
 * and neither present gives 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class T2_PLUS_IM2 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 0;

            if (arguments.Contains("T2"))
                result += (double)arguments["T2"];

            if (arguments.Contains("IM2"))
                result += (double)arguments["IM2"];

            return result;
        }
    }
}
