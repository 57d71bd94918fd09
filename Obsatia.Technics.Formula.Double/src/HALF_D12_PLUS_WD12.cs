/*
 * Returns half of D12 plus WD12, where a missing D12 counts as 0 and a missing WD12 defaults to 2.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    internal class HALF_D12_PLUS_WD12 : IDoubleFormula
    {
        #region Methods

        #region Implementation of IDoubleFormula

        public double Evaluate(ArgumentCollection arguments)
        {
            double ret = 0;
            if (arguments.Contains("D12"))
            {
                ret = ((double) arguments["D12"])*0.5;
            }
            // Example: D12 = 30 without WD12 gives 15 + 2 = 17. With no arguments at all, the
            // result is 2.
            if (arguments.Contains("WD12"))
                ret += (double) arguments["WD12"];
            else
                ret += 2;
            return ret;
        }
        #endregion

        #endregion //Methods

    }
}
