/*
 * Returns WD2 if present, otherwise WANDS2, otherwise 2. WD2 wins when both are given, and a
 * present value of 0 is returned unchanged.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class WD2_OF_WANDS2 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 2;

            if (arguments.Contains("WD2"))
            {
                result = (double)arguments["WD2"];
            }
            else if (arguments.Contains("WANDS2"))
            {
                result = (double)arguments["WANDS2"];
            }

            return result;
        }
    }
}
