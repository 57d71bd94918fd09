using System;

namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Maximum allowed distance between the third and fourth column.
    /// </summary>
    internal class B2_HK_TBIMIN : IDoubleFormula
    {
        /// <summary>
        /// Calculation: <code>MAX(T2, 50+0.5*B2/TAN(HK*PI()/180))</code>
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated value of maximum allowed distance between the third and fourth column.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            double b2 = 0.0;

            if(arguments.Contains("B2"))
                b2 = (double) arguments["B2"];

            // This fixed 50 is the floor of the second candidate and is also its value when the
            // tangent is zero.
            double valueOne = 50.0;
            
            double hk = 0.0;
            if(arguments.Contains("HK"))
                hk = ((double) arguments["HK"] * Math.PI / 180.0);
            
            double valueTwo = valueOne;

            
            // Skips the division when the tangent is exactly 0, as at HK = 0 or when HK is absent,
            // so valueTwo stays 50.
            if(Math.Tan(hk) != 0.0)
                valueTwo = ((valueOne + (0.5*b2/(Math.Tan(hk)))));


            double valueThree = 0.0;

            if(arguments.Contains("T2"))
                valueThree = (double) arguments["T2"];

            // For example, HK = 45, B2 = 100 and T2 = 80 give max(80, 100), which is 100.
            return Math.Max(valueThree, valueTwo);
        }
    }
}
