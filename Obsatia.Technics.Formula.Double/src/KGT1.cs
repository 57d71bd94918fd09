/*
 * Returns Z1 minus half of B2 minus BISTR, with each missing argument counting as 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    // Set the KG.. dimension, calculated as stop distance as follows:
    // KG = Z - B/2 - BISTR

    internal class KGT1 : IDoubleFormula
    {
        #region Methods

        #region Implementation of IDoubleFormula

        public double Evaluate(ArgumentCollection arguments)
        {
            double ret = 0;
            double z1 = 0;
            // w1 is filled from argument B2, so the B index used here is not the same number as
            // the Z index.
            double w1 = 0;
            double madj = 0;

            if (arguments.Contains("Z1"))
            {
                z1 = (double) arguments["Z1"];
            }
            if (arguments.Contains("B2"))
            {
                w1 = (double) arguments["B2"];
            }
            if (arguments.Contains("BISTR"))
            {
                madj = (double) arguments["BISTR"];
            }
            // Example: Z1 = 100, B2 = 40 and BISTR = 5 give 100 - 20 - 5 = 75. The result can go
            // negative, since nothing clamps it.
            ret = z1 - w1/2 - madj;

            return ret;
        }
        #endregion

        #endregion //Methods

    }
}
