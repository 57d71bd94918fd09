/*
 * Returns HBH, or 0.6 times D1 when HBH is absent or zero.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    internal class HBH_DEF06 : IDoubleFormula
    {
        #region Methods

        #region Implementation of IDoubleFormula

        public double Evaluate(ArgumentCollection arguments)
        {
            double HBH = 0;
            if (arguments.Contains("HBH"))
                HBH = (double)arguments["HBH"];
            // An explicit HBH of 0 is treated as unset, so D1 = 40 then gives 24. With neither
            // argument present, the result is 0.
            if (HBH.Equals(0.0))
            {
                if (arguments.Contains("D1"))
                    HBH = 0.6 * (double)arguments["D1"];
            }
            return HBH;
        }
        #endregion

        #endregion //Methods

    }
}
