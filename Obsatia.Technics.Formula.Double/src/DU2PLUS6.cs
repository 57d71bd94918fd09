/*
 * Returns DOVR plus 6 when DOVR is positive. Otherwise it adds twice AD and 6 to DU2, or to 1.2
 * times D2 when DU2 is absent.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class DU2PLUS6:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double DOVR = 0;
            double DU2 = 0;
            double AD = 0;

            if (arguments.Contains("DOVR")) DOVR = (double)arguments["DOVR"];

            // A DOVR of 0, a negative DOVR or a missing DOVR all fall through to the DU2 path.
            if (DOVR > 0) return DOVR + 6;
            else
            {
                if (arguments.Contains("DU2")) DU2 = (double)arguments["DU2"];
                else if(arguments.Contains("D2"))
                {
                    DU2 = (double)arguments["D2"] * 1.2;
                }

                if (arguments.Contains("AD")) AD = (double)arguments["AD"];

                // For example, D2 50 and AD 4 with no DU2 give 60 + 8 + 6 = 74. With neither DU2
                // nor D2 present, only 2 * AD + 6 remains.
                return DU2 + 2 * AD + 6;
            }

        }

        #endregion
    }
}
