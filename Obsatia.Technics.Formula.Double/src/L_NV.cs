/*
 * Returns the L argument. When L is missing or 0, it is replaced by the sum ZM1 + ZM2 + IM1 + IM2,
 * with each term counted as 0 when missing.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    public class L_NV : IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double L = 0;
            if (arguments.Contains("L")) L = (double)arguments["L"];
            if (L == 0)
            {
                double ZM1 = 0;
                double ZM2 = 0;
                double IM1 = 0;
                double IM2 = 0;

                if (arguments.Contains("ZM1")) ZM1 = (double)arguments["ZM1"];
                if (arguments.Contains("ZM2")) ZM2 = (double)arguments["ZM2"];
                if (arguments.Contains("IM1")) IM1 = (double)arguments["IM1"];
                if (arguments.Contains("IM2")) IM2 = (double)arguments["IM2"];

                // For example, ZM1 40, ZM2 40, IM1 10 and IM2 10 give 100. A nonzero L skips this
                // block entirely.
                L = ZM1 + ZM2 + IM1 + IM2;
            }
            return L;

        }

        #endregion
    }
}
