/*
 * Returns the distance of (CX1, CY1) from the origin, rounded to three decimals, with missing
 * coordinates counted as 0. For example, CX1 3 and CY1 4 give 5, and CX1 1 and CY1 1 give 1.414.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class CL_XY1:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double retval = 0;
            double CX1 = 0;
            if (arguments.Contains("CX1"))
            {
                CX1 = (double)arguments["CX1"];
            }
            double CY1 = 0;
            if (arguments.Contains("CY1"))
            {
                CY1 = (double)arguments["CY1"];
            }

            retval = Math.Round( Math.Sqrt((Math.Pow(CX1, 2) + Math.Pow(CY1, 2))),3);

            return retval;
        }

        #endregion
    }
}
