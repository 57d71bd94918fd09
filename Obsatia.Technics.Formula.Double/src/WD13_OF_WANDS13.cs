/*
 * Returns WD13 if present, otherwise WANDS13, otherwise 2. WD13 wins when both are given, and a
 * present value of 0 is returned unchanged.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class WD13_OF_WANDS13 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 2;

            if (arguments.Contains("WD13"))
            {
                result = (double)arguments["WD13"];
            }
            else if (arguments.Contains("WANDS13"))
            {
                result = (double)arguments["WANDS13"];
            }

            return result;
        }
    }
}
