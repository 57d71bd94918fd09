/*
 * Returns the distance of (CX3, CY3) from the origin, rounded to three decimals, with missing
 * coordinates counted as 0. For example, CX3 5 and CY3 12 give 13, and CX3 2 and CY3 2 give 2.828.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class CL_XY3:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double retval = 0;
            double CX3 = 0;
            if (arguments.Contains("CX3"))
            {
                CX3 = (double)arguments["CX3"];
            }
            double CY3 = 0;
            if (arguments.Contains("CY3"))
            {
                CY3 = (double)arguments["CY3"];
            }

            retval = Math.Round(Math.Sqrt((Math.Pow(CX3, 2) + Math.Pow(CY3, 2))),3);

            return retval;
        }

        #endregion
    }
}
