/*
 * Returns half of D11 plus WD11, where a missing D11 counts as 0 and a missing WD11 defaults to 2.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    internal class HALF_D11_PLUS_WD11 : IDoubleFormula
    {
        #region Methods

        #region Implementation of IDoubleFormula

        public double Evaluate(ArgumentCollection arguments)
        {
            double ret = 0;
            if (arguments.Contains("D11"))
            {
                ret = ((double) arguments["D11"])*0.5;
            }
            // Example: D11 = 30 without WD11 gives 15 + 2 = 17. With no arguments at all, the
            // result is 2.
            if (arguments.Contains("WD11"))
                ret += (double) arguments["WD11"];
            else
                ret += 2;
            return ret;
        }
        #endregion

        #endregion //Methods

    }
}
