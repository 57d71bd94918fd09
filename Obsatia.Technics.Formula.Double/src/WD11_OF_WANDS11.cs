/*
 * Returns WD11 if present, otherwise WANDS11, otherwise 2. WD11 wins when both are given, and a
 * present value of 0 is returned unchanged.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class WD11_OF_WANDS11 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 2;

            if (arguments.Contains("WD11"))
            {
                result = (double)arguments["WD11"];
            }
            else if (arguments.Contains("WANDS11"))
            {
                result = (double)arguments["WANDS11"];
            }

            return result;
        }
    }
}
