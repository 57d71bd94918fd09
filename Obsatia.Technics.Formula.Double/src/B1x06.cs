/*
 * Returns 0.6 times the B1 argument, or 0 when B1 is absent; for example B1 = 50 gives 30.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    class B1x06 : IDoubleFormula
    {
        #region IDoubleFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double B1 = 0;
            if (arguments.Contains("B1"))
                B1 = (double)arguments["B1"];
            return B1 * 0.6;
        }

        #endregion
    }
}
