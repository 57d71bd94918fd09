/*
 * Returns ZM1 minus half of BDL, each 0 when missing, never below 0; ZM1 100 and BDL 60 give 70,
 * while BDL 300 gives −50, which is clamped to 0.
 */
using System;
using Obsatia.Technics.Formula.Double;

namespace Obsatia.Technics.Formula.Double
{
    class ZM1_MIN_HALF_BDL : IDoubleFormula
    {
        #region IDoubleFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 0;
            if (arguments.Contains("ZM1"))
                result = (double)arguments["ZM1"];

            double bdl = 0;
            if (arguments.Contains("BDL"))
                bdl = (double)arguments["BDL"];

            result = result - bdl / 2;
            if (result < 0)
                result = 0;

            return result;
        }

        #endregion
    }
}
