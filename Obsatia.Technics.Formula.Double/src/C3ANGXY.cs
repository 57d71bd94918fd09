/*
 * Computes the direction angle in degrees of the point (CX3, CY3), counting missing coordinates as
 * 0. Points on an axis get exact values from the branches. All other points use Atan and are
 * rounded to one decimal.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class C3ANGXY:IDoubleFormula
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

            // This test runs before the CY3 test, so when both coordinates are 0 the result is 90.
            if (CX3.Equals(0))
            {
                if (CY3 < 0)
                    retval = 270;
                else
                    retval = 90;
            }
            else if (CY3.Equals(0))
            {
                if (CX3 < 0)
                    retval = 180;
                else
                    retval = 0;
            }
            else
            {
                // Atan only covers -90 to 90, so 180 is added when CX3 is negative (CX3 -2 and
                // CY3 -2 gives 225); rounded to one decimal.
                retval = Math.Round(180d * (Math.Atan((CY3 / CX3)) / Math.PI) + (CX3 < 0 ? 180d : 0d), 1);
            }

            // Only negative CX3 values get the 180 offset. So CX3 2 and CY3 -2 give -45, not 315,
            // and results can fall below 0.
            return retval;
        }

        #endregion
    }
}
