/*
 * Returns WD3 if present, otherwise WANDS3, otherwise 2. WD3 wins when both are given, and a
 * present value of 0 is returned unchanged.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class WD3_OF_WANDS3 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 2;

            if (arguments.Contains("WD3"))
            {
                result = (double)arguments["WD3"];
            }
            else if (arguments.Contains("WANDS3"))
            {
                result = (double)arguments["WANDS3"];
            }

            return result;
        }
    }
}
