/*
 * Returns the AS argument as a double when the collection contains it, and 0 otherwise. No other
 * argument is read.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class AS:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double retval = 0;
            if (arguments.Contains("AS"))
            {
                retval = (double)arguments["AS"];
            }
            return retval;
        }

        #endregion
    }
}
