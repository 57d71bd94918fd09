/*
 * Multiplies the larger of DU1 and DU2 by 1.73, counting an absent value as 0, so with neither
 * present the result is 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class SLW : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double du1 = 0;

            if (arguments.Contains("DU1"))
                du1 = (double) arguments["DU1"];

            double du2 = 0;

            if (arguments.Contains("DU2"))
                du2 = (double) arguments["DU2"];

            double result = 0;

            // When the two are equal the else branch uses du1, which gives the same product; DU1 =
            // 20 and DU2 = 30 give 51.9.
            if (du2 > du1)
            {
                result = 1.73 * du2;
            }
            else
            {
                result = 1.73 * du1;
            }

            return result;
        }
    }
}
