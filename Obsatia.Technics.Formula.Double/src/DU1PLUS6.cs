/*
 * Returns DOVR plus 6 when DOVR is positive. Otherwise it adds twice AD and 6 to DU1, or to 1.2
 * times D1 when DU1 is absent.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class DU1PLUS6:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double DOVR=0;
            double DU1=0;
            double AD=0;

            if (arguments.Contains("DOVR")) DOVR = (double)arguments["DOVR"];

            // A DOVR of 0, a negative DOVR or a missing DOVR all fall through to the DU1 path.
            if (DOVR > 0) return DOVR+6;
            else
            {
                if (arguments.Contains("DU1")) DU1 = (double)arguments["DU1"];
                else if(arguments.Contains("D1"))
                {
                    DU1= (double)arguments["D1"]*1.2;
                }
                if (arguments.Contains("AD")) AD = (double)arguments["AD"];

                // For example, D1 100 and AD 3 with no DU1 give 120 + 6 + 6 = 132. With neither
                // DU1 nor D1 present, only 2 * AD + 6 remains.
                return DU1 + 2 * AD + 6;
            }

        }

        #endregion
    }
}
