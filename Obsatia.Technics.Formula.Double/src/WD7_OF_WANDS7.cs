/*
 * Returns WD7 if present, otherwise WANDS7, otherwise 2. WD7 wins when both are given, and a
 * present value of 0 is returned unchanged.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class WD7_OF_WANDS7 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 2;

            if (arguments.Contains("WD7"))
            {
                result = (double)arguments["WD7"];
            }
            else if (arguments.Contains("WANDS7"))
            {
                result = (double)arguments["WANDS7"];
            }

            return result;
        }
    }
}
