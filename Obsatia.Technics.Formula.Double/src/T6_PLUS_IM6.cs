/*
 * Returns the sum of T6 and IM6, counting an absent argument as 0. T6 = 100 and IM6 = 15 give 115,
 * and neither present gives 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class T6_PLUS_IM6 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 0;

            if (arguments.Contains("T6"))
                result += (double)arguments["T6"];

            if (arguments.Contains("IM6"))
                result += (double)arguments["IM6"];

            return result;
        }
    }
}
