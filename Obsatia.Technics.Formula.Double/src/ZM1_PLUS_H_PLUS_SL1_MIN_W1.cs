/*
 * Takes the larger of ZM1 + SL1 and W1, adds H and subtracts W1. Missing arguments count as 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class ZM1_PLUS_H_PLUS_SL1_MIN_W1:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double ZM1=0;
            double H=0;
            double W1=0;
            double SL1=0;
            double retval =0;
            if (arguments.Contains("ZM1")) ZM1 = (double)arguments["ZM1"];
            if (arguments.Contains("H")) H = (double)arguments["H"];
            if (arguments.Contains("W1")) W1 = (double)arguments["W1"];
            if (arguments.Contains("SL1")) SL1 = (double)arguments["SL1"];
            if (ZM1 + SL1 < W1)
            {
                retval = W1;
            }
            else
            {
                retval = ZM1 + SL1;
            }
            // When ZM1 + SL1 is below W1, the W1 terms cancel and only H remains. For example, ZM1
            // 60, SL1 5, W1 50 and H 10 give 25.
            return retval + H - W1;
        }

        #endregion
    }
}
