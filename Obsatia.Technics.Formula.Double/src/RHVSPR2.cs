/*
 * Feeds SH, HK, T2 and H2, each 0 when missing, into RHVSPR1.EvaluateZaagmaat. At HK = 90 the
 * result is about T2 plus half of H2.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    internal class RHVSPR2 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double SH = 0;
            if (arguments.Contains("SH"))
                SH = (double)arguments["SH"];
            double HK = 0;
            if (arguments.Contains("HK"))
                HK = (double)arguments["HK"];
            double T = 0;
            if (arguments.Contains("T2"))
                T = (double)arguments["T2"];            
            double H = 0;
            if (arguments.Contains("H2"))
                H = (double)arguments["H2"];

            return RHVSPR1.EvaluateZaagmaat(SH, HK, T, H);
        }
    }
}
