/*
 * Computes the direction angle in degrees of the point (CX2, CY2), counting missing coordinates as
 * 0. Points on an axis get exact values from the branches. All other points use Atan and are
 * rounded to one decimal.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class C2ANGXY:IDoubleFormula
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

            // This test runs before the CY2 test, so when both coordinates are 0 the result is 90.
            if (CX2.Equals(0))
            {
                if (CY2 < 0)
                    retval = 270;
                else                
                    retval = 90;                
            }
            else if (CY2.Equals(0))
            {
                if (CX2 < 0)
                    retval = 180;
                else                
                    retval = 0;                
            }
            else
            {
                // Atan only covers -90 to 90, so 180 is added when CX2 is negative (CX2 -1 and CY2 1 gives 135);
                // rounded to one decimal.
                retval = Math.Round(180d * (Math.Atan((CY2 / CX2)) / Math.PI) + (CX2 < 0 ? 180d : 0d), 1);
            }

            // Only negative CX2 values get the 180 offset. So CX2 2 and CY2 -2 give -45, not 315,
            // and results can fall below 0.
            return retval;
        }

        #endregion
    }
}
