/*
 * Returns the B2 argument minus 4. A missing B2 counts as 0, so an empty collection gives -4.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class B2_MIN_4:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double B2 = 0;
            if (arguments.Contains("B2")) B2 = (double)arguments["B2"];
            return B2 - 4;
        }

        #endregion
    }
}
