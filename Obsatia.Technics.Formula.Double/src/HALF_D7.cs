/*
 * Returns half of argument D7, or 0 when D7 is absent.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    internal class HALF_D7 : IDoubleFormula
    {
        #region Methods

        #region Implementation of IDoubleFormula

        public double Evaluate(ArgumentCollection arguments)
        {
            double ret = 0;
            if (arguments.Contains("D7"))
            {
                // Example: D7 = 30 gives 15. Multiplying by 0.5 gives exactly the same double as
                // dividing by 2.
                ret = ((double) arguments["D7"])*0.5;
            }
            return ret;
        }
        #endregion

        #endregion //Methods

    }
}
