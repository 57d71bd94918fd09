/*
 * Returns W times 5 divided by 6, or 0 when W is absent; W 120 gives 100 and W 60 gives 50.
 */
using System;
using Obsatia.Technics.Formula.Double;

namespace Obsatia.Technics.Formula.Double
{
    class W_X_6_DEV_5 : IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double calculatedAdd = 0;
            if (arguments.Contains("W"))
                calculatedAdd = (double)arguments["W"];

            return calculatedAdd * 5 / 6;
        }

        #endregion
    }
}
