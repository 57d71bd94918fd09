/*
 * Computes a length from a sprong, an angle in degrees, an armlengte and an afmeting. Evaluate
 * feeds SH, HK, T1 and H1 into the static EvaluateZaagmaat, which RHHSPR1, RHHSPR2 and RHVSPR2
 * reuse with their own inputs.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    internal class RHVSPR1 : IDoubleFormula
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
            if (arguments.Contains("T1"))
                T = (double)arguments["T1"];            
            double H = 0;
            if (arguments.Contains("H1"))
                H = (double)arguments["H1"];

            return EvaluateZaagmaat(SH, HK, T, H);
        }

        public static double EvaluateZaagmaat(double sprong, double hoek, double armlengte, double afmeting)
        {
            // Angles below 0.1 degrees return 0 early, which also covers a missing HK.
            if (hoek < 0.1)
                return 0;

            double radians = hoek / 180.0 * Math.PI;
            double cos = Math.Cos(radians);
            double sin = Math.Sin(radians);
            double B2d = 0.0;
            // At a sine of 0.01 or less, the afmeting term stays 0.
            if (sin > 0.01)
            {
                B2d = 0.5 * afmeting * (1.0 / sin - cos / sin);
            }
            // At HK = 90, cos is about 0 and sin is 1, so the result is about armlengte +
            // afmeting/2.
            return 0.5 * (sprong * cos / sin) + armlengte + B2d;
        }
    }
}
