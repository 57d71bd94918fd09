/*
 * Returns EAA when it is positive; otherwise, when BDW is positive, returns half of ZM1 + ZM2
 * minus BDW if that is positive, and 0.0 in every other case. Missing arguments count as 0.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Neutralize cabinet allowance with cabinet depth
    /// </summary>
    public class EAA_OR_BD_A : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            // Never changed below, so every fallback path returns 0.0.
            double result = 0.0;

            double eaa = 0.0;
            // bdl holds the BDW argument.
            double bdl = 0.0;

            if (arguments.Contains("EAA"))
                eaa = (double)arguments["EAA"];
            if (arguments.Contains("BDW"))
                bdl = (double)arguments["BDW"];

            if (eaa > 0.0)
            {
                // EAA
                return eaa;
            }
            else
            {
                if (bdl > 0.0)
                {
                    // BDW
                    double zm1 = 0.0;
                    double zm2 = 0.0;

                    if (arguments.Contains("ZM1"))
                        zm1 = (double)arguments["ZM1"];

                    if (arguments.Contains("ZM2"))
                        zm2 = (double)arguments["ZM2"];

                    // Example: ZM1 = 60, ZM2 = 40, BDW = 80 gives 0.5 * (100 - 80) = 10; a BDW of
                    // 100 or more gives 0 or less and falls through to 0.0.
                    double valueReturn = 0.5 * (zm1 + zm2 - bdl);

                    if( valueReturn > 0.0 )
                        return valueReturn;
                }
                // Fallback
                return result;
            }
        }
    }
}
