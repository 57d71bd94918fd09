/*
 * Returns WD12 if present, otherwise WANDS12, otherwise 2. WD12 wins when both are given, and a
 * present value of 0 is returned unchanged.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class WD12_OF_WANDS12 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 2;

            if (arguments.Contains("WD12"))
            {
                result = (double)arguments["WD12"];
            }
            else if (arguments.Contains("WANDS12"))
            {
                result = (double)arguments["WANDS12"];
            }

            return result;
        }
    }
}
