/*
 * Returns WD10 if present, otherwise WANDS10, otherwise 2. WD10 wins when both are given, and a
 * present value of 0 is returned unchanged.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class WD10_OF_WANDS10 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 2;

            if (arguments.Contains("WD10"))
            {
                result = (double)arguments["WD10"];
            }
            else if (arguments.Contains("WANDS10"))
            {
                result = (double)arguments["WANDS10"];
            }

            return result;
        }
    }
}
