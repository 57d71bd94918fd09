/*
 * Returns twice the sum of two values from FormuleSubroutines: r4 from Calr4 on TH, and r3 from
 * Calr3 on BU1, BK, D and TH. An absent argument is passed as 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class R3_PLUS_R4_X_2 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double TH = 0;
            double r4 = 0;

            if(arguments.Contains("TH"))
                TH = (double) arguments["TH"];

            // TH is read first because Calr4 needs it, and Calr3 reuses the same TH afterwards.
            r4 = FormuleSubroutines.Calr4(TH);

            double bu1 = 0;
            double bk = 0;
            double d = 0;
            double r3 = 0;
            
            if (arguments.Contains("BU1"))
                bu1 = (double)arguments["BU1"];

            if (arguments.Contains("BK"))
                bk = (double)arguments["BK"];

            if (arguments.Contains("D"))
                d = (double)arguments["D"];

            r3 = FormuleSubroutines.Calr3(bu1, bk, d, TH);

            // For example, r3 = 10 and r4 = 5 give 30.
            return 2.0 * (r3 + r4);
        }
    }
}
