/*
 * Multiplies the sine of HK, in degrees, by the value that a new B2_HK_TBIMIN computes from the
 * same arguments. The private overload does the arithmetic once both numbers are known. A missing
 * HK gives 0.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// =SIN$88*dIF(AndH&gt;0;HK*PI()/180...0)
    /// 
    /// Evaluates the sinus of the top hook angle
    ///</summary>
    internal class SIN_HK_T : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            B2_HK_TBIMIN b2_hk_tbimin = new B2_HK_TBIMIN();
            double ZM2 = b2_hk_tbimin.Evaluate(arguments);
            double HK = 0.0;
            if (arguments.Contains("HK"))
                HK = (double)arguments["HK"];
            return Evaluate(ZM2, HK);
        }

        private double Evaluate(double ZM2, double HK)
        {
            double radians = HK * Math.PI / 180.0;
            return Math.Sin(radians) * ZM2;
        }
    }
}
