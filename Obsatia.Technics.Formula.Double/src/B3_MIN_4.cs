/*
 * Returns the B3 argument minus 4. A missing B3 counts as 0, so an empty collection gives -4.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class B3_MIN_4:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double B3 = 0;
            if (arguments.Contains("B3")) B3 = (double)arguments["B3"];
            return B3 - 4;
        }

        #endregion
    }
}
