/*
 * Computes an allowance from ZM1 and ZM2: 80% of their sum while the sum is below 150, otherwise a
 * fixed 75.
 */
using System;
using Obsatia.Technics.Formula.Double;

namespace Obsatia.Technics.Formula.Double
{
    class Z1_PLUS_Z2_X_08 : IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            // Reads ZM1 and ZM2. Any that are missing count as zero.
            double Z1 = 0;
            double Z2 = 0;
            double calculatedAdd = 0;

            if (arguments.Contains("ZM1"))
                Z1 = (double)arguments["ZM1"];
            if (arguments.Contains("ZM2"))
                Z2 = (double)arguments["ZM2"];

            // For example, 100 + 40 = 140 gives 112, while a sum of 150 or more gives 75.
            if (Z1 + Z2 < 150)
            {
                calculatedAdd = (Z1 + Z2) * 0.8;
            }
            else
                calculatedAdd = 150 * 0.5;

            return calculatedAdd;
        }

        #endregion
    }
}
