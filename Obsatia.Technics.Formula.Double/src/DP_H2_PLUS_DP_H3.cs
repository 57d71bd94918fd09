/*
 * Adds the DP_H2 and DP_H3 arguments, counting each as 0 when it is missing. Supplying only DP_H3
 * 30 gives 30.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class DP_H2_PLUS_DP_H3:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double DP_H2=0;
            if (arguments.Contains("DP_H2")) DP_H2 = (double)arguments["DP_H2"];
            double DP_H3 = 0;
            if (arguments.Contains("DP_H3")) DP_H3 = (double)arguments["DP_H3"];
            return DP_H2 + DP_H3;
        }

        #endregion
    }
}
