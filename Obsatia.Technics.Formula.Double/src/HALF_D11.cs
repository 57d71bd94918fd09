/*
 * Returns half of argument D11, or 0 when D11 is absent.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    internal class HALF_D11 : IDoubleFormula
    {
        #region Methods

        #region Implementation of IDoubleFormula

        public double Evaluate(ArgumentCollection arguments)
        {
            double ret = 0;
            if (arguments.Contains("D11"))
            {
                // Example: D11 = 30 gives 15. Multiplying by 0.5 gives exactly the same double as
                // dividing by 2.
                ret = ((double) arguments["D11"])*0.5;
            }
            return ret;
        }
        #endregion

        #endregion //Methods

    }
}
