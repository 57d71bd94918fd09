/*
 * Returns SB, falling back to SH when SB is missing or exactly 0. If SH is also absent, the result
 * is 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class SB_OF_SH:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double SB=0;
            if (arguments.Contains("SB"))
            {
                SB = (double)arguments["SB"];
            }
            // A present SB of 0 is treated the same as a missing SB.
            if (SB == 0)
            {
                if (arguments.Contains("SH"))
                {
                    SB = (double)arguments["SH"];
                }
            }
            return SB;
        }

        #endregion
    }
}
