/*
 * Subtracts the absolute value of ZM1 from that of ZM2. Missing arguments count as 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class ZM2_MIN_ZM1:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double ZM1 = 0;
            double ZM2 = 0;
            double retval = 0;
            if (arguments.Contains("ZM1")) ZM1 = (double)arguments["ZM1"];
            if (arguments.Contains("ZM2")) ZM2 = (double)arguments["ZM2"];

            // Signs are dropped first, so ZM1 -30 and ZM2 50 give 20, not 80.
            ZM1 = Math.Abs(ZM1);
            ZM2 = Math.Abs(ZM2);

            retval = ZM2 - ZM1;

            return retval;
        }

        #endregion
    }
}
