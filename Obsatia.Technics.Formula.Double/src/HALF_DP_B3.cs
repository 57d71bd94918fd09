/*
 * Returns half of DP_B3 and falls back to 10 when it is missing, so an empty collection gives 5.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class HALF_DP_B3:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double DP_B3 = 10;
            if (arguments.Contains("DP_B3")) DP_B3 = (double)arguments["DP_B3"];
            return DP_B3 / 2;
        }

        #endregion
    }
}
