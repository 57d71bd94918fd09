/*
 * Returns WD6 if present, otherwise WANDS6, otherwise 2. WD6 wins when both are given, and a
 * present value of 0 is returned unchanged.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class WD6_OF_WANDS6 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 2;

            if (arguments.Contains("WD6"))
            {
                result = (double)arguments["WD6"];
            }
            else if (arguments.Contains("WANDS6"))
            {
                result = (double)arguments["WANDS6"];
            }

            return result;
        }
    }
}
