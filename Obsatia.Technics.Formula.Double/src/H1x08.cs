/*
 * Returns 0.8 times the H1 argument, or 0 when H1 is absent; for example H1 = 250 gives 200.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    class H1x08 : IDoubleFormula
    {
        #region IDoubleFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double H1 = 0;
            if (arguments.Contains("H1"))
                H1 = (double)arguments["H1"];
            return H1 * 0.8;
        }

        #endregion
    }
}
