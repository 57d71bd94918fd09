/*
 * Doubles the DP_R1 argument, so DP_R1 15 gives 30. A missing DP_R1 gives 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class DP_R1x2:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double DP_R1=0;
            if (arguments.Contains("DP_R1")) DP_R1 = (double)arguments["DP_R1"];
            return DP_R1 * 2;
        }

        #endregion
    }
}
