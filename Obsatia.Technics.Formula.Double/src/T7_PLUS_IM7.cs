/*
 * Returns the sum of T7 and IM7, counting an absent argument as 0. T7 = 100 and IM7 = 15 give 115,
 * and neither present gives 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class T7_PLUS_IM7 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 0;

            if (arguments.Contains("T7"))
                result += (double)arguments["T7"];

            if (arguments.Contains("IM7"))
                result += (double)arguments["IM7"];

            return result;
        }
    }
}
