/*
 * Returns B multiplied by 0.7, so B 50 gives 35. A missing B counts as 0 and gives 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class B_X_07:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double B = 0;
            if (arguments.Contains("B")) B = (double)arguments["B"];
            return B * 0.7;
        }

        #endregion
    }
}
