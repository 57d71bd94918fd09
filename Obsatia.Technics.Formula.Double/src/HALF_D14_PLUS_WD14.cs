/*
 * Returns half of D14 plus WD14, where a missing D14 counts as 0 and a missing WD14 defaults to 2.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    internal class HALF_D14_PLUS_WD14 : IDoubleFormula
    {
        #region Methods

        #region Implementation of IDoubleFormula

        public double Evaluate(ArgumentCollection arguments)
        {
            double ret = 0;
            if (arguments.Contains("D14"))
            {
                ret = ((double) arguments["D14"])*0.5;
            }
            // Example: D14 = 30 without WD14 gives 15 + 2 = 17. With no arguments at all, the
            // result is 2.
            if (arguments.Contains("WD14"))
                ret += (double) arguments["WD14"];
            else
                ret += 2;
            return ret;
        }
        #endregion

        #endregion //Methods

    }
}
