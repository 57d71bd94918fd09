/*
 * Returns the larger of ZM1 + IM1 and W1, plus H. Missing arguments count as 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class ZM1_PLUS_IM1_PLUS_H:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double ZM1=0;
            double IM1=0;
            double H=0;
            double W1=0;
            double retval =0;
            if (arguments.Contains("ZM1")) ZM1 = (double)arguments["ZM1"];
            if (arguments.Contains("IM1")) IM1 = (double)arguments["IM1"];
            if (arguments.Contains("H")) H = (double)arguments["H"];
            if (arguments.Contains("W1")) W1 = (double)arguments["W1"];
            // W1 acts as a floor. For example, ZM1 30, IM1 5, W1 50 and H 10 give 60, while ZM1 60
            // instead gives 75.
            if (ZM1 + IM1 < W1)
            {
                retval = W1;
            }
            else
            {
                retval = ZM1 + IM1;
            }
            return retval + H;
        }

        #endregion
    }
}
