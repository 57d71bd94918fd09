/*
 * Returns B2/2 + BISTR + T3. When BISTR is missing it defaults to B2/2, so B2 = 100 and T3 = 20
 * give 50 + 50 + 20 = 120.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    internal class RHT_HALFB2_BISTR_T3 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double B2 = 0;
            if (arguments.Contains("B2"))
                B2 = (double)arguments["B2"];
            double T3 = 0;
            if (arguments.Contains("T3"))
                T3 = (double)arguments["T3"];
            double val = B2 / 2;
            if (arguments.Contains("BISTR"))
                val = (double)arguments["BISTR"];

            return 0.5 * B2 + val + T3;
        }
    }
}
