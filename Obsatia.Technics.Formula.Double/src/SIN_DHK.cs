/*
 * Computes sin(π/2 − (HK in radians − π/2)), which is sin(π − HK) and so equals sin HK. A missing
 * HK defaults to 180, giving about 0.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// =SIN(PI()/2-(HK*PI()/180-PI()/2))
    /// </summary>
    internal class SIN_DHK : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double HK = 180.0;
            if (arguments.Contains("HK"))
                HK = (double)arguments["HK"];
            double radians =  Math.PI / 2 -(HK*Math.PI/180.0 - Math.PI/2);
            return Math.Sin(radians);
        }
    }
}
