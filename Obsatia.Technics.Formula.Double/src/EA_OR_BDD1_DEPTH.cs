using System;

namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Neutralize cabinet allowance with cabinet depth and neutralize units above heiht of cabinet
    /// </summary>
    public class EA_OR_BDD1_DEPTH : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            /// Fallback
            double result = 0.0;
            if (arguments.Contains("BDH"))
                result = (double)arguments["BDH"];
            // A BDH of 2.0 or less, or none at all, becomes 50.0; this base applies to both
            // branches.
            result = result > 2.0 ? result : 50.0;
            
            double eal = 0.0;
            double bdo = 0.0;
            double d1 = 0.0;

            if (arguments.Contains("EAL"))
                eal = (double)arguments["EAL"];
            if (arguments.Contains("BDO"))
                bdo = (double)arguments["BDO"];
            if (arguments.Contains("D1"))
                d1 = (double)arguments["D1"];

            HALF_DDMP_DISO ddmp = new HALF_DDMP_DISO();

            // Match d1 with ddmp
            double halfDdmp = ddmp.Evaluate(arguments);

            // Check wether the allowance is greater greater than 0.0
            if (eal > 0.0)
            {
                // EAL
                double valueReturn = System.Math.Max(halfDdmp - (d1 * 0.5), 0);

                // Fallback
                return result + valueReturn;
            }
            else
            {
                if (bdo > 0.0)
                {
                    // BDO
                    double valueReturn = bdo - halfDdmp;

                    if (valueReturn > 0.0)
                        return valueReturn;
                }

                // Fallback
                return result;
            }
        }
    }
}
