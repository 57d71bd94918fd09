/*
 * Returns argument D13 unchanged as the formula value, or 0 when the collection has no D13 entry.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    internal class D13 : IDoubleFormula
    {
        #region Methods

        #region Implementation of IDoubleFormula

        public double Evaluate(ArgumentCollection arguments)
        {
            // An absent D13 and one stored as 0 both give 0, so callers cannot tell them apart.
            double ret = 0;
            if (arguments.Contains("D13"))
            {
                ret = (double) arguments["D13"];
            }
            return ret;
        }
        #endregion

        #endregion //Methods

    }
}
