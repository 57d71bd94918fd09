/*
 * Missing B1 or SB each count as 0, so with neither present the result is 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    public class HALF_B1_MIN_SB : IDoubleFormula
    {
        #region Methods

        #region Implementation of IDoubleFormula

        /// <summary>
        /// Evaluate Length = B1 / 2 - SB
        ///</summary>
        public double Evaluate(ArgumentCollection arguments)
        {
            double B1 = 0;
            if (arguments.Contains("B1"))
            {
                B1 = (double) arguments["B1"];
            }
            double SB = 0;
            if (arguments.Contains("SB"))
            {
                SB = (double) arguments["SB"];
            }
            // Example: B1 = 40 and SB = 5 give 40 / 2 - 5 = 15. A large SB makes the result
            // negative, since nothing clamps it.
            return (B1/2) - SB;
        }
        #endregion

        #endregion //Methods

    }
}
