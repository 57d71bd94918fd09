/*
 * Returns the WPL argument unchanged, or 100 when it is absent; any present value, even 0,
 * replaces that default.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class WPL : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 100;

            if (arguments.Contains("WPL"))
            {
                result = (double)arguments["WPL"];
            }

            return result;
        }
    }
}
