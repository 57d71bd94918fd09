/*
 * Returns half of the B2 argument plus BISTR, counting missing values as 0, so B2 40 and BISTR 7
 * give 27. B1 is not read at all.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class HALF_B1_PLUS_BISTR:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double B2 = 0;
            double BISTR =0;
            double retval = 0;
            if (arguments.Contains("B2")) B2 = (double)arguments["B2"];
            if (arguments.Contains("BISTR")) BISTR = (double)arguments["BISTR"];

            retval = B2 / 2 + BISTR;

            return retval;
        }

        #endregion
    }
}
