/*
 * Returns the sum of T1 and IM1, counting an absent argument as 0. T1 = 100 and IM1 = 15 give 115,
 * and neither present gives 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class T1_PLUS_IM1 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 0;

            if (arguments.Contains("T1"))
                result += (double)arguments["T1"];

            if (arguments.Contains("IM1"))
                result += (double)arguments["IM1"];

            return result;
        }
    }
}
