/*
 * Returns Z2 minus half of B1 minus BISTR, with each missing argument counting as 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    // Set the KG.. dimension, calculated as stop distance as follows:
    // KG = Z - B/2 - BISTR

    internal class KGT2 : IDoubleFormula
    {
        #region Methods

        #region Implementation of IDoubleFormula

        public double Evaluate(ArgumentCollection arguments)
        {
            double ret = 0;
            double z2 = 0;
            // w2 is filled from argument B1, so the B index used here is not the same number as
            // the Z index.
            double w2 = 0;
            double madj = 0;

            if (arguments.Contains("Z2"))
            {
                z2 = (double) arguments["Z2"];
            }
            if (arguments.Contains("B1"))
            {
                w2 = (double) arguments["B1"];
            }
            if (arguments.Contains("BISTR"))
            {
                madj = (double) arguments["BISTR"];
            }
            // Example: Z2 = 100, B1 = 40 and BISTR = 5 give 100 - 20 - 5 = 75. The result can go
            // negative, since nothing clamps it.
            ret = z2 - w2/2 - madj;

            return ret;
        }
        #endregion

        #endregion //Methods

    }
}
