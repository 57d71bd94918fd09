/*
 * Reads SB, HK, T1 and B1, each defaulting to 0, and passes them to RHVSPR1.EvaluateZaagmaat as
 * sprong, hoek, armlengte and afmeting. A missing HK, or one below 0.1, makes that helper return
 * 0.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    internal class RHHSPR1 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double SB = 0;
            if (arguments.Contains("SB"))
                SB = (double)arguments["SB"];
            double HK = 0;
            if (arguments.Contains("HK"))
                HK = (double)arguments["HK"];
            double T1 = 0;
            if (arguments.Contains("T1"))
                T1 = (double)arguments["T1"];
            double B1 = 0;
            if (arguments.Contains("B1"))
                B1 = (double)arguments["B1"];

            return RHVSPR1.EvaluateZaagmaat(SB, HK, T1, B1);
        }
    }
}
