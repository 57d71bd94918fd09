/*
 * Returns DW2 when present; otherwise 1.73 times DU2, or 0 when neither exists. DW2 wins even when
 * DU2 is also given, and DU2 = 20 alone gives 34.6.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class SLW2 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double dw2 = 0;

            if (arguments.Contains("DW2"))
                dw2 = (double)arguments["DW2"];
            else if (arguments.Contains("DU2"))
            {
                double du2 = (double)arguments["DU2"];
                dw2 = 1.73 * du2;
            }

            return dw2;
        }
    }
}
