/*
 * Returns DW4 if it is present, otherwise 1.73 times DU4, otherwise 0. DU4 20 with no DW4 gives
 * 34.6.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class SLW4:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double DW4=0;
            double DU4=0;
            // DU4 is never read when DW4 is supplied, even if DW4 is 0.
            if (arguments.Contains("DW4"))
            {
                DW4 = (double)arguments["DW4"];
            }
            else if (arguments.Contains("DU4"))
            {
                DU4 = (double)arguments["DU4"];
                DW4 = 1.73 * DU4;
            }
            return DW4;
        }

        #endregion
    }
}
