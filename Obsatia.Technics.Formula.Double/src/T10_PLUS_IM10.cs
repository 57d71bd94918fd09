/*
 * Returns the sum of T10 and IM10, counting an absent argument as 0. T10 = 100 and IM10 = 15 give
 * 115, and neither present gives 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class T10_PLUS_IM10 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 0;

            if (arguments.Contains("T10"))
                result += (double)arguments["T10"];

            if (arguments.Contains("IM10"))
                result += (double)arguments["IM10"];

            return result;
        }
    }
}
