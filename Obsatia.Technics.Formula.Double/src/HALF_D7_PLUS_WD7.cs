/*
 * Returns half of D7 plus WD7, where a missing D7 counts as 0 and a missing WD7 defaults to 2.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    internal class HALF_D7_PLUS_WD7 : IDoubleFormula
    {
        #region Methods

        #region Implementation of IDoubleFormula

        public double Evaluate(ArgumentCollection arguments)
        {
            double ret = 0;
            if (arguments.Contains("D7"))
            {
                ret = ((double) arguments["D7"])*0.5;
            }
            // Example: D7 = 30 without WD7 gives 15 + 2 = 17. With no arguments at all, the result
            // is 2.
            if (arguments.Contains("WD7"))
                ret += (double) arguments["WD7"];
            else
                ret += 2;
            return ret;
        }
        #endregion

        #endregion //Methods

    }
}
