/*
 * Returns WD8 if present, otherwise WANDS8, otherwise 2. WD8 wins when both are given, and a
 * present value of 0 is returned unchanged.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class WD8_OF_WANDS8 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 2;

            if (arguments.Contains("WD8"))
            {
                result = (double)arguments["WD8"];
            }
            else if (arguments.Contains("WANDS8"))
            {
                result = (double)arguments["WANDS8"];
            }

            return result;
        }
    }
}
