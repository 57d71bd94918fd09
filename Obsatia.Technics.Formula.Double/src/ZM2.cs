/*
 * Passes the ZM2 argument through unchanged as the result.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    class ZM2 : IDoubleFormula
    {
        #region IDoubleFormula Members

        public double Evaluate (ArgumentCollection arguments)
        {
            // The result is 0.0 when the collection holds no ZM2 entry.
            double retVal = 0.0;
            {
                if (arguments.Contains ("ZM2"))
                    retVal = (double)arguments["ZM2"];
            }
            return retVal;
        }

        #endregion
    }
}
