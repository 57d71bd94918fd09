/*
 * Returns WD14 if present, otherwise WANDS14, otherwise 2. WD14 wins when both are given, and a
 * present value of 0 is returned unchanged.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class WD14_OF_WANDS14 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 2;

            if (arguments.Contains("WD14"))
            {
                result = (double)arguments["WD14"];
            }
            else if (arguments.Contains("WANDS14"))
            {
                result = (double)arguments["WANDS14"];
            }

            return result;
        }
    }
}
