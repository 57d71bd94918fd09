/*
 * Returns the sum of T12 and IM12, counting an absent argument as 0. T12 = 100 and IM12 = 15 give
 * 115, and neither present gives 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class T12_PLUS_IM12 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 0;

            if (arguments.Contains("T12"))
                result += (double)arguments["T12"];

            if (arguments.Contains("IM12"))
                result += (double)arguments["IM12"];

            return result;
        }
    }
}
