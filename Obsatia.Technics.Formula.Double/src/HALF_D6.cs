/*
 * Returns half of argument D6, or 0 when D6 is absent.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    internal class HALF_D6 : IDoubleFormula
    {
        #region Methods

        #region Implementation of IDoubleFormula

        public double Evaluate(ArgumentCollection arguments)
        {
            double ret = 0;
            if (arguments.Contains("D6"))
            {
                // Example: D6 = 30 gives 15. Multiplying by 0.5 gives exactly the same double as
                // dividing by 2.
                ret = ((double) arguments["D6"])*0.5;
            }
            return ret;
        }
        #endregion

        #endregion //Methods

    }
}
