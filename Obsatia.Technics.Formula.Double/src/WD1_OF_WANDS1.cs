/*
 * Returns WD1 if present, otherwise WANDS1, otherwise 2. WD1 wins when both are given, and a
 * present value of 0 is returned unchanged.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class WD1_OF_WANDS1 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 2;

            if (arguments.Contains("WD1"))
            {
                result = (double)arguments["WD1"];
            }
            else if (arguments.Contains("WANDS1"))
            {
                result = (double)arguments["WANDS1"];
            }

            return result;
        }
    }
}
