/*
 * Halves DOND and subtracts 10, so DOND 60 gives 20. A missing DOND gives -10.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class HALF_DOND_MIN_10:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double DOND=0;
            double retval =0;
            if (arguments.Contains("DOND")) DOND = (double)arguments["DOND"];
            retval = DOND / 2 - 10;
            return retval;
        }

        #endregion
    }
}
