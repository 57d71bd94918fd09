/*
 * Returns half of D13 plus WD13, where a missing D13 counts as 0 and a missing WD13 defaults to 2.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    internal class HALF_D13_PLUS_WD13 : IDoubleFormula
    {
        #region Methods

        #region Implementation of IDoubleFormula

        public double Evaluate(ArgumentCollection arguments)
        {
            double ret = 0;
            if (arguments.Contains("D13"))
            {
                ret = ((double) arguments["D13"])*0.5;
            }
            // Example: D13 = 30 without WD13 gives 15 + 2 = 17. With no arguments at all, the
            // result is 2.
            if (arguments.Contains("WD13"))
                ret += (double) arguments["WD13"];
            else
                ret += 2;
            return ret;
        }
        #endregion

        #endregion //Methods

    }
}
