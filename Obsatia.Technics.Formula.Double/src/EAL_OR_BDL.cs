using System;

namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Neutralize cabinet allowance with cabinet depth
    /// </summary>
    public class EAL_OR_BDL : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            /// Fallback
            double result = 50.0;

            double eal = 0.0;
            double bdl = 0.0;

            if (arguments.Contains("EAL"))
                eal = (double)arguments["EAL"];
            if (arguments.Contains("BDL"))
                bdl = (double)arguments["BDL"];

            // Check wether the allowance is greater greater than 0.0
            if (eal > 0.0)
            {
                // EAL
                return eal;
            }
            else if (bdl > 0.0)
            {
                // BDL
                return bdl;
            }
            else
            {
                return result;
            }
        }
    }
}
