/*
 * Returns 40% of RAD_L, using 500 when RAD_L is absent, so the result without arguments is 200.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class RAD_L04 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 500;

            if (arguments.Contains("RAD_L"))
                result = (double)arguments["RAD_L"];

            return result * 0.4;
        }
    }
}
