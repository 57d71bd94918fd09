/*
 * Returns 1 only when HK equals exactly 90, and 0 otherwise. A missing HK or an HK of 89.9 gives
 * 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class HKIS90:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double HK =0;
            double retval=0;
            if (arguments.Contains("HK")) HK = (double)arguments["HK"];
            if (HK == 90)retval = 1;
            return retval;
        }

        #endregion
    }
}
