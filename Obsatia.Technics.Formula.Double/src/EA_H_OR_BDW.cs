using System;

namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Neutralize cabinet allowance with cabinet depth
    /// </summary>
    public class EA_H_OR_BDW : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            /// Fallback
            double result = 50.0;

            double eal = 0.0;
            double bdw = 0.0;

            if (arguments.Contains("EAL"))
                eal = (double)arguments["EAL"];
            if (arguments.Contains("BDW"))
                bdw = (double)arguments["BDW"];

            // Check wether the allowance is greater greater than 0.0
            if (eal > 0.0)
            {
                // EAL
                // min(1.25 * EAL, H1)

                double h1 = 0.0;

                if (arguments.Contains("H1"))
                    h1 = (double)arguments["H1"];

                if (h1 > 0.0)
                {
                    // EAL is raised by a quarter and capped by H1; EAL = 40, H1 = 45 gives 45.
                    return System.Math.Min(eal * 1.25, h1);
                }
            }
            else if (bdw > 0.0)
            {
                return bdw;
            }
            return result;
        }
    }
}
