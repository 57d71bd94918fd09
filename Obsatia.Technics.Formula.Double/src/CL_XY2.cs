/*
 * Returns the distance of (CX2, CY2) from the origin, rounded to three decimals, with missing
 * coordinates counted as 0. For example, CX2 6 and CY2 8 give 10, and CX2 1 and CY2 2 give 2.236.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class CL_XY2:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double retval = 0;
            double CX2 = 0;
            if (arguments.Contains("CX2"))
            {
                CX2 = (double)arguments["CX2"];
            }
            double CY2 = 0;
            if (arguments.Contains("CY2"))
            {
                CY2 = (double)arguments["CY2"];
            }

            retval = Math.Round(Math.Sqrt((Math.Pow(CX2, 2) + Math.Pow(CY2, 2))),3);

            return retval;
        }

        #endregion
    }
}
