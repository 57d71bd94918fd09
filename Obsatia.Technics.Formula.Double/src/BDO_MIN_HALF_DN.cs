/*
 * Returns BDO minus half of D1, with BDO defaulting to 0 and D1 to 1; BDO 100 and D1 40 give 80,
 * and no arguments give -0.5.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    public class BDO_MIN_HALF_DN : IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double calculatedAdd = 0;
            if (arguments.Contains("BDO"))
                calculatedAdd = (double)arguments["BDO"];

            double DN = 1;
            if (arguments.Contains("D1"))
                DN = (double)arguments["D1"];

            return calculatedAdd - DN / 2;
        }

        #endregion
    }
}
