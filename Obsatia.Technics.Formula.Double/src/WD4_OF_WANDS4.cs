/*
 * Returns WD4 if present, otherwise WANDS4, otherwise 2. WD4 wins when both are given, and a
 * present value of 0 is returned unchanged.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class WD4_OF_WANDS4 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 2;

            if (arguments.Contains("WD4"))
            {
                result = (double)arguments["WD4"];
            }
            else if (arguments.Contains("WANDS4"))
            {
                result = (double)arguments["WANDS4"];
            }

            return result;
        }
    }
}
