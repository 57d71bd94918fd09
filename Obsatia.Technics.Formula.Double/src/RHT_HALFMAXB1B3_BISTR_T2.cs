/*
 * Returns half the larger of B1 and B3, plus half their absolute difference, plus BISTR and T2.
 * Missing arguments count as 0, except BISTR.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Evaluate the T2 part for the rechte hebbenden midden
    /// </summary>
    internal class RHT_HALFMAXB1B3_BISTR_T2 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double B1 = 0.0;
            if (arguments.Contains("B1"))
                B1 = (double)arguments["B1"];
            double B3 = 0.0;
            if (arguments.Contains("B3"))
                B3 = (double)arguments["B3"];
            double T2 = 0.0;
            if (arguments.Contains("T2"))
                T2 = (double)arguments["T2"];
            // BISTR defaults to half of B1 even when B3 is the larger width.
            double BISTR = B1/2;
            if (arguments.Contains("BISTR"))
                BISTR = (double)arguments["BISTR"];

            // B1 = 100, B3 = 60, BISTR = 50 and T2 = 10 give 50 + 20 + 50 + 10 = 130.
            if (B1 > B3)
                return 0.5*B1 + 0.5*(B1-B3) + BISTR + T2;

            return 0.5*B3 + 0.5*(B3-B1) + BISTR + T2;
        }
    }
}
