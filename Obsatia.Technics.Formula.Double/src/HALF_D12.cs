/*
 * Returns half of argument D12, or 0 when D12 is absent.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    internal class HALF_D12 : IDoubleFormula
    {
        #region Methods

        #region Implementation of IDoubleFormula

        public double Evaluate(ArgumentCollection arguments)
        {
            double ret = 0;
            if (arguments.Contains("D12"))
            {
                // Example: D12 = 30 gives 15. Multiplying by 0.5 gives exactly the same double as
                // dividing by 2.
                ret = ((double) arguments["D12"])*0.5;
            }
            return ret;
        }
        #endregion

        #endregion //Methods

    }
}
