/*
 * Returns B1/2 + BISTR + T3, with defaults of 0, 150 and 50. B1 = 200 alone gives 100 + 150 + 50 =
 * 300.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    internal class SPLRH3 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double B1 = 0.0;
            if (arguments.Contains("B1"))
                B1 = (double)arguments["B1"];
            double T3 = 50;
            if (arguments.Contains("T3"))
                T3 = (double)arguments["T3"];
            double BISTR = 150.0;
            if (arguments.Contains("BISTR"))
                BISTR = (double)arguments["BISTR"];

            return 0.5*B1 + BISTR + T3;
        }
    }
}
