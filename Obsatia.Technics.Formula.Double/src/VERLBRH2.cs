/*
 * Passes B1, B2, HK, BISTR and T2 to the private Evaluate. It returns A + T2, where A = (K1 −
 * K2·cos HK) / sin HK, K1 = BISTR + B1/2 and K2 = BISTR + B2/2.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    internal class VERLBRH2 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double B1 = 0;
            if (arguments.Contains("B1"))
                B1 = (double)arguments["B1"];
            double B2 = 0;
            if (arguments.Contains("B2"))
                B2 = (double) arguments["B2"];
            double HK = 0;
            if (arguments.Contains("HK"))
                HK = (double) arguments["HK"];
            // BISTR defaults to half of B2.
            double BISTR = B2/2;
            if (arguments.Contains("BISTR"))
                BISTR = (double) arguments["BISTR"];
            double T2 = 0;
            if (arguments.Contains("T2"))
                T2 = (double) arguments["T2"];

            return Evaluate(B1, B2, HK, BISTR, T2);
        }
        private double Evaluate(double B1, double B2, double HK, double BISTR, double T2)
        {
            double KToZijde1 = BISTR + B1 / 2.0;
            double KToZijde2 = BISTR + B2 / 2.0;

            // An HK of 0, including a missing one, is treated as 90 degrees. Then cos is about 0
            // and sin is 1, so A is about K1. For example, B1 100, B2 100, BISTR 50 and T2 10 give
            // 100 + 10 = 110.
            if (HK == 0)
                HK = 90;

            double RadAngle = HK * Math.PI / 180.0;

            double A = -((KToZijde2 * Math.Cos(RadAngle) - KToZijde1) / Math.Sin(RadAngle));

            return A + T2;
        }
    }
}
