/*
 * Returns a sixth of the W argument, or 0 when W is missing; W 120 gives 20 and W 100 gives 16.67
 * in double arithmetic.
 */
using System;
using Obsatia.Technics.Formula.Double;

namespace Obsatia.Technics.Formula.Double
{
    class W_DEV_6 : IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double calculatedAdd = 0;
            if (arguments.Contains("W"))
                calculatedAdd = (double)arguments["W"];

            return calculatedAdd / 6;
        }

        #endregion
    }
}
