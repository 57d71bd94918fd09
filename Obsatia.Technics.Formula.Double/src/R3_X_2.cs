/*
 * Returns twice what FormuleSubroutines.Calr3 gives for BU1, BK, D and TH. Any argument that is
 * absent is passed as 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class R3_X_2 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double TH = 0;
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

            if (arguments.Contains("TH"))
                TH = (double)arguments["TH"];

            // The arguments go to Calr3 in the order bu1, bk, d, TH, the same order R3_PLUS_R4_X_2
            // uses; a Calr3 result of 12 gives 24.
            r3 = FormuleSubroutines.Calr3(bu1, bk, d, TH);

            return 2.0 * r3;
        }
    }
}
