/*
 * Returns half of D10 plus WD10, where a missing D10 counts as 0 and a missing WD10 defaults to 2.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    internal class HALF_D10_PLUS_WD10 : IDoubleFormula
    {
        #region Methods

        #region Implementation of IDoubleFormula

        public double Evaluate(ArgumentCollection arguments)
        {
            double ret = 0;
            if (arguments.Contains("D10"))
            {
                ret = ((double) arguments["D10"])*0.5;
            }
            // Example: D10 = 30 without WD10 gives 15 + 2 = 17. With no arguments at all, the
            // result is 2.
            if (arguments.Contains("WD10"))
                ret += (double) arguments["WD10"];
            else
                ret += 2;
            return ret;
        }
        #endregion

        #endregion //Methods

    }
}
