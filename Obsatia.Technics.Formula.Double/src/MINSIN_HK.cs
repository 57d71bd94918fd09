/*
 * Returns the negated sine of HK, read in degrees and converted to radians. HK = 30 gives -0.5,
 * and a missing HK gives 0.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// =IF(AndH&gt;0;-SIN(HK*PI()/180);0)
    /// <para>-SIN (HK*PI()/180)</para>
    /// </summary>
    internal class MINSIN_HK : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double HK = 0.0;
            if (arguments.Contains("HK"))
                HK = (double)arguments["HK"];
            double radians = HK * Math.PI / 180.0;
            return -Math.Sin(radians);
        }
    }
}
