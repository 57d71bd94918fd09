/*
 * Reads SB, HK, T2 and B2, each defaulting to 0, and passes them to RHVSPR1.EvaluateZaagmaat as
 * sprong, hoek, armlengte and afmeting. This matches RHHSPR1 apart from those two inputs, and a HK
 * below 0.1 yields 0.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    internal class RHHSPR2 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double SB = 0;
            if (arguments.Contains("SB"))
                SB = (double)arguments["SB"];
            double HK = 0;
            if (arguments.Contains("HK"))
                HK = (double)arguments["HK"];
            double T2 = 0;
            if (arguments.Contains("T2"))
                T2 = (double)arguments["T2"];            
            double B2 = 0;
            if (arguments.Contains("B2"))
                B2 = (double)arguments["B2"];
            
            return RHVSPR1.EvaluateZaagmaat(SB, HK, T2, B2);
        }
    }
}
