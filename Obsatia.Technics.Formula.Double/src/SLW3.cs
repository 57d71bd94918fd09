/*
 * Returns DW3 if it is present, otherwise 1.73 times DU3, otherwise 0. DU3 10 with no DW3 gives
 * 17.3.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class SLW3:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double DW3=0;
            double DU3=0;
            // DU3 is never read when DW3 is supplied, even if DW3 is 0.
            if (arguments.Contains("DW3"))
            {
                DW3 = (double)arguments["DW3"];
            }
            else if(arguments.Contains("DU3"))
            {
                DU3 = (double)arguments["DU3"];
                DW3=1.73*DU3;
            }
            return DW3;
        }

        #endregion
    }
}
