/*
 * Returns WD5 if present, otherwise WANDS5, otherwise 2. WD5 wins when both are given, and a
 * present value of 0 is returned unchanged.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class WD5_OF_WANDS5 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 2;

            if (arguments.Contains("WD5"))
            {
                result = (double)arguments["WD5"];
            }
            else if (arguments.Contains("WANDS5"))
            {
                result = (double)arguments["WANDS5"];
            }

            return result;
        }
    }
}
