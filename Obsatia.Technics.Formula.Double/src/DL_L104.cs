/*
 * Returns 40 percent of DL_L1, so DL_L1 250 gives 100. A missing DL_L1 counts as 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class DL_L104:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double DL_L1=0;
            if (arguments.Contains("DL_L1")) DL_L1 = (double)arguments["DL_L1"];
            return DL_L1 * 0.4;
        }

        #endregion
    }
}
