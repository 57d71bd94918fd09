/*
 * Returns argument DTC, or 50 when the collection lacks it.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    internal class DTC : IDoubleFormula
    {
        #region Methods

        #region Implementation of IDoubleFormula

        public double Evaluate(ArgumentCollection arguments)
        {
            // Unlike the D formulas, the fallback here is 50 rather than 0, so an absent DTC still
            // yields a nonzero value.
            double ret =50;
            if (arguments.Contains("DTC")) ret = (double)arguments["DTC"];
            return ret;
        }
        #endregion

        #endregion //Methods

    }
}
