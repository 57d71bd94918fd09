/*
 * Divides H1 by RSTDST, halves the result, rounds it to a whole number and subtracts 1. Missing
 * arguments count as 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class H1_DEV_RSTDST_DEV_2_MIN_1 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double H1 = 0;
            double RSTDST = 0;
            if (arguments.Contains("H1")) H1 = (double)arguments["H1"];
            if (arguments.Contains("RSTDST")) RSTDST = (double)arguments["RSTDST"];
            // Math.Round rounds halves to even. So H1 100 and RSTDST 20 give 2.5, which rounds to
            // 2, giving 1.
            return Math.Round(H1 / RSTDST / 2) - 1;
        }
    }
}
