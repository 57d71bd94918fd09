/*
 * Returns 20 percent of the B argument, so B 50 gives 10. A missing B gives 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class B_X_02:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double B = 0;
            if (arguments.Contains("B")) B = (double)arguments["B"];
            return B * 0.2;
        }

        #endregion
    }
}
