/*
 * Sums VKHOHH, DU6 and DU7, counting only present keys, and returns 2 instead of an exact 0.
 * VKHOHH 40 and DU7 15 give 55; no keys, or values cancelling such as 10 and −10, give 2.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    public class VKL : IDoubleFormula
    {
        #region IDoubleFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 0;
            if (arguments.Contains("VKHOHH"))
            {
                result = arguments["VKHOHH"].DoubleItem;
            }

            if (arguments.Contains("DU6"))
            {
                result += arguments["DU6"].DoubleItem;
            }
            if (arguments.Contains("DU7"))
            {
                result += arguments["DU7"].DoubleItem;
            }

            if (result == 0)
            {
                result = 2;
            }

            return result;
        }

        #endregion
    }
}
