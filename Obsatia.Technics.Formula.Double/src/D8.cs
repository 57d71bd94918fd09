/*
 * Returns argument D8 unchanged as the formula value, or 0 when the collection has no D8 entry.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    internal class D8 : IDoubleFormula
    {
        #region Methods

        #region Implementation of IDoubleFormula

        public double Evaluate(ArgumentCollection arguments)
        {
            // An absent D8 and one stored as 0 both give 0, so callers cannot tell them apart.
            double ret = 0;
            if (arguments.Contains("D8"))
            {
                ret = (double)arguments["D8"];
            }
            return ret;
        }
        #endregion

        #endregion //Methods

    }
}
