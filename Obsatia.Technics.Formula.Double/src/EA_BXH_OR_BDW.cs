/*
 * Chooses a positive EAL scaled by 1.25 and capped at BXH when BXH is positive; otherwise a
 * positive BDW as is; otherwise 50.0. Missing arguments count as 0.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Neutralize cabinet allowance with cabinet depth
    /// </summary>
    public class EA_BXH_OR_BDW : IDoubleFormula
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
                // min(1.25 * EAL, BXH)

                double bxh = 0.0;

                if (arguments.Contains("BXH"))
                    bxh = (double)arguments["BXH"];

                if (bxh > 0.0)
                {
                    // Example: EAL = 40, BXH = 45 gives min(50, 45) = 45.
                    return System.Math.Min(eal * 1.25, bxh);
                }
                // A missing or non-positive BXH leaves the scaled EAL uncapped.
                return eal * 1.25;
            }
            else if (bdw > 0.0)
            {
                return bdw;
            }
            return result;
        }
    }
}
