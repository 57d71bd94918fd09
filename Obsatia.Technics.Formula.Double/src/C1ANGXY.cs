/*
 * Computes the direction angle in degrees of the point (CX1, CY1), counting missing coordinates as
 * 0. Points on an axis get exact values from the branches. All other points go through Atan and
 * are rounded to one decimal.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class C1ANGXY:IDoubleFormula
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

            // This test runs before the CY1 test, so when both coordinates are 0 the result is 90.
            if (CX1.Equals(0))
            {
                if (CY1 < 0)
                    retval = 270;
                else
                    retval = 90;
            }
            else if(CY1.Equals(0))
            {
                if (CX1 < 0)
                    retval = 180;
                else
                    retval = 0;
            }
            else
            {
                // Atan spans only -90 to 90, so 180 is added when CX1 is negative; rounded to
                // one decimal place.
                retval = Math.Round(180d * (Math.Atan((CY1/CX1)) / Math.PI) + (CX1 < 0 ? 180d : 0d),1);
            }

            // Axis results are exact, but the Atan case can be negative. For example, CX1 1 and
            // CY1 -1 give -45 rather than 315.
            return retval;
        }

        #endregion
    }
}
