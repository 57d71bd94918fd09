/*
 * Returns 50.0 when EAL is positive; otherwise, when BDO is positive, returns BDO minus half of B1
 * if that stays positive, and 50.0 in every other case. Missing arguments count as 0.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Neutralize cabinet allowance with cabinet depth
    /// </summary>
    public class EA_OR_BDB1_DEPTH : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            /// Fallback
            double result = 50.0;

            double eal = 0.0;
            double bdo = 0.0;

            if (arguments.Contains("EAL"))
                eal = (double)arguments["EAL"];
            if (arguments.Contains("BDO"))
                bdo = (double)arguments["BDO"];

            // Check wether the allowance is greater greater than 0.0
            if (eal > 0.0)
            {
                // EAL
                return 50.0;
            }
            else
            {
                if (bdo > 0.0)
                {
                    // BDO
                    double b1 = 0.0;
                    if (arguments.Contains("B1"))
                        b1 = (double)arguments["B1"];

                    // Example: BDO = 60, B1 = 40 gives 60 - 20 = 40; B1 = 120 gives 0, which is
                    // not positive, so 50.0 is returned.
                    double valueReturn = bdo - (b1 * 0.5);

                    if (valueReturn > 0.0)
                        return valueReturn;
                }

                // Fallback
                return result;
            }
        }
    }
}
