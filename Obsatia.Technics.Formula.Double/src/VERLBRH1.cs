using System;

namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// VERLBRH1
    /// </summary>
    internal class VERLBRH1 : IDoubleFormula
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
            // BISTR defaults to half of B1.
            double BISTR = B1/2;
            if (arguments.Contains("BISTR"))
                BISTR = (double) arguments["BISTR"];
            double T1 = 0;
            if (arguments.Contains("T1"))
                T1 = (double) arguments["T1"];

            return Evaluate(B1, B2, HK, BISTR, T1);
        }

        /// <summary>
        /// Bereken de Zaaglengte deze formule wordt gebruikt bij onderstaande punten
        /// De offset rand wordt gebruikt als de afstand tussen de wijde van
        /// de ruiten in het midden en andere kant van het paneel
        /// der ruiten bekend is.
        /// </summary>
        /// <returns>
        /// Zaagmaat met T mee.
        /// </returns>
        private double Evaluate(double B1, double B2, double HK, double BISTR, double T1)
        {
            double KToZijde1 = BISTR + B1 / 2.0;
            double KToZijde2 = BISTR + B2 / 2.0;

            // A zero angle is treated as 90 degrees so the sine below is not zero.
            if (HK == 0)
                HK = 90;

            double RadAngle = HK * Math.PI / 180.0;

            // Example: HK 90 gives A = KToZijde1 and B2d = KToZijde2, so the result is BISTR +
            // B2/2 + T1.
            double A = -((KToZijde2 * Math.Cos(RadAngle) - KToZijde1) / Math.Sin(RadAngle));
            double B2d = KToZijde2 * Math.Sin(RadAngle) - A * Math.Cos(RadAngle);

            return B2d + T1;
        }
    }
}
