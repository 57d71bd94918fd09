/*
 * Returns argument D7 unchanged as the formula value, or 0 when the collection has no D7 entry.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    internal class D7 : IDoubleFormula
    {
        #region Methods

        #region Implementation of IDoubleFormula

        public double Evaluate(ArgumentCollection arguments)
        {
            // An absent D7 and one stored as 0 both give 0, so callers cannot tell them apart.
            double ret = 0;
            if (arguments.Contains("D7"))
            {
                ret = (double) arguments["D7"];
            }
            return ret;
        }
        #endregion

        #endregion //Methods

    }
}
