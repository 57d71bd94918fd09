/*
 * Picks one of three ways to compute a length. A positive L returns L minus the SPLRH1 sum of B2,
 * BISTR and T21. Otherwise B1 is scaled by B3/(B2 + B3). If that value differs from B3 by more
 * than 1, the result comes from VERLRH.ZaagMaat plus T3. If not, it is B2 + BISTR + T3 minus the
 * same SPLRH1 sum.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// The Precalcing
    /// </summary>
    internal class SPLRHV3 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double L = 0.0;
            if (arguments.Contains("L"))
            {
                L = (double)arguments["L"];
            }
            double B2 = 0;
            if (arguments.Contains("B2"))
                B2 = (double)arguments["B2"];
            double BISTR = 150.0;
            if (arguments.Contains("BISTR"))
                BISTR = (double)arguments["BISTR"];

            // With L = 1000, B2 = 100 and defaults elsewhere, the result is 1000 − (50 + 150 + 50)
            // = 750.
            if (L > 0.0)
            {
                return L - EvalZm1(arguments, B2, BISTR);
            }

            double B1 = 0;
            if (arguments.Contains("B1"))
                B1 = (double)arguments["B1"];
            double B3 = 0;
            if (arguments.Contains("B3"))
                B3 = (double)arguments["B3"];
            // x equals B3 when B1 equals B2 + B3. For example, B1 = 300, B2 = 100 and B3 = 200
            // give x = 200, which leads to the else branch.
            double x = B1*(B3/(B2 + B3));
            double T3 = 0;
            if (arguments.Contains("T3"))
            {
                T3 = (double)arguments["T3"];
            }
 
            if (Math.Abs(x - B3) > 1.0)
            {
                double THK = 40.0;
                if (arguments.Contains("THK"))
                {
                    THK = (double)arguments["THK"];
                }
                double H1 = 0;
                if (arguments.Contains("H1"))
                    H1 = (double)arguments["H1"];

                double H3 = 0;
                if (arguments.Contains("H3"))
                    H3 = (double)arguments["H3"];
 
                // H1, H3, x and B3 fill ZaagMaat's H1, H2, B1 and B2 slots. THK here defaults to
                // 40, not the 30 that VERLRH.Evaluate uses.
                double B2d = VERLRH.ZaagMaat(H1, H3, x, B3, THK);
                return B2d + T3;
            }
            else
            {
                return B2 + BISTR + T3 - EvalZm1(arguments, B2, BISTR);
            }
        }

        /// <summary>
        /// This is the calculation of ZM1 inside this class
        /// </summary>
        /// <param name="arguments"></param>
        /// <param name="B2"></param>
        /// <param name="BISTR"></param>
        /// <returns></returns>
        private static double EvalZm1(ArgumentCollection arguments, double B2, double BISTR)
        {
            // T21 defaults to 50, as in SPLRH1, so both formulas agree when T21 is missing.
            double T21 = 50.0;
            if (arguments.Contains("T21"))
            {
                T21 = (double)arguments["T21"];
            }
            return SPLRH1.ZaagMaat(B2, T21, BISTR);
        }
    }
}
