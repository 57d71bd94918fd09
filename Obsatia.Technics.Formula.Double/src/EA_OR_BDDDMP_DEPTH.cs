/*
 * Returns 50.0 when EAL is positive; otherwise, when BDO is positive, subtracts the HALF_DDMP_DISO
 * result for the same arguments from BDO and returns the difference if positive, else 50.0.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Neutralize cabinet allowance with cabinet depth
    /// </summary>
    public class EA_OR_BDDDMP_DEPTH : IDoubleFormula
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
                    HALF_DDMP_DISO ddmp = new HALF_DDMP_DISO();
                    double halfDdmp = ddmp.Evaluate(arguments);
                    double valueReturn = bdo - halfDdmp;

                    // A zero or negative difference falls back to 50.0 rather than being returned.
                    if (valueReturn > 0.0)
                        return valueReturn;
                }

                // Fallback
                return result;
            }
        }
    }
}
