/*
 * Returns DW1 when present; otherwise 1.73 times DU1, or 0 when neither exists. DW1 wins even when
 * DU1 is also given, and DU1 = 10 alone gives 17.3.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class SLW1 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double dw1 = 0;

            if (arguments.Contains("DW1"))
                dw1 = (double) arguments["DW1"];
            else if (arguments.Contains("DU1"))
            {
                double du1 = (double)arguments["DU1"];
                dw1 = 1.73*du1;
            }

            return dw1;
        }
    }
}
