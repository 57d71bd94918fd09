/*
 * Returns WD9 if present, otherwise WANDS9, otherwise 2. WD9 wins when both are given, and a
 * present value of 0 is returned unchanged.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class WD9_OF_WANDS9 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 2;

            if (arguments.Contains("WD9"))
            {
                result = (double)arguments["WD9"];
            }
            else if (arguments.Contains("WANDS9"))
            {
                result = (double)arguments["WANDS9"];
            }

            return result;
        }
    }
}
