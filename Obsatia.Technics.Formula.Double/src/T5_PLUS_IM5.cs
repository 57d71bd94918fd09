/*
 * Returns the sum of T5 and IM5, counting an absent argument as 0. T5 = 100 and IM5 = 15 give 115,
 * and neither present gives 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class T5_PLUS_IM5 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 0;

            if (arguments.Contains("T5"))
                result += (double)arguments["T5"];

            if (arguments.Contains("IM5"))
                result += (double)arguments["IM5"];

            return result;
        }
    }
}
