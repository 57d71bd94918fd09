/*
 * Maps the EF001135 string argument to a number. One listed code gives 2 and another gives 1,
 * while a missing argument or any other string gives 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class EF001135:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double retval=0;
       
                string EF001135=null;
            if (arguments.Contains("EF001135")){
                EF001135 = (string)arguments["EF001135"];

                // The comparison is exact and case-sensitive, so a code differing only in letter
                // case falls through to 0.
                if (EF001135 == "EV008045")
                {
                    retval = 2;
                }
                else if (EF001135 == "EV000106")
                {
                    retval = 1;
                }
            }
           return retval;
        }

        #endregion
    }
}
