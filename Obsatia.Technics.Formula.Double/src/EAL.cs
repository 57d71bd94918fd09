/*
 * Returns the EAL argument as given, including 0 or negative values, and 50 only when the key is
 * absent.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    public class EAL : IDoubleFormula
    {
        # region IDoubleFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double eal = 50;
            if (arguments.Contains("EAL"))
            {
                eal = (double)arguments["EAL"];
            }
            return eal;
        }

        #endregion
    }
}
