/*
 * Returns half of argument D5, or 0 when D5 is absent.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    internal class HALF_D5 : IDoubleFormula
    {
        #region Methods

        #region Implementation of IDoubleFormula

        public double Evaluate(ArgumentCollection arguments)
        {
            double ret = 0;
            if (arguments.Contains("D5"))
            {
                // Example: D5 = 30 gives 15. Multiplying by 0.5 gives exactly the same double as
                // dividing by 2.
                ret = ((double) arguments["D5"])*0.5;
            }
            return ret;
        }
        #endregion

        #endregion //Methods

    }
}
