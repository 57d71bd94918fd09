/*
 * Returns the sum of T4 and IM4, counting an absent argument as 0. T4 = 100 and IM4 = 15 give 115,
 * and neither present gives 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class T4_PLUS_IM4 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 0;

            if (arguments.Contains("T4"))
                result += (double)arguments["T4"];

            if (arguments.Contains("IM4"))
                result += (double)arguments["IM4"];

            return result;
        }
    }
}
