/*
 * Returns Z3 minus half of B2 minus BISTR, with each missing argument counting as 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    // Set the KG.. dimension, calculated as stop distance as follows:
    // KG = Z - B/2 - BISTR

    internal class KGT3 : IDoubleFormula
    {
        #region Methods

        #region Implementation of IDoubleFormula

        public double Evaluate(ArgumentCollection arguments)
        {
            double ret = 0;
            double z3 = 0;
            // b2 is filled from argument B2, so this formula shares its B input with KGT1 while
            // reading a different Z.
            double b2 = 0;
            double madj = 0;

            if (arguments.Contains("Z3"))
            {
                z3 = (double) arguments["Z3"];
            }
            if (arguments.Contains("B2"))
            {
                b2 = (double) arguments["B2"];
            }
            if (arguments.Contains("BISTR"))
            {
                madj = (double) arguments["BISTR"];
            }
            // Example: Z3 = 100, B2 = 40 and BISTR = 5 give 100 - 20 - 5 = 75. The result can go
            // negative, since nothing clamps it.
            ret = z3 - b2/2 - madj;

            return ret;
        }
        #endregion

        #endregion //Methods

    }
}
