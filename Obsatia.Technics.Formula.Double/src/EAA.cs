/*
 * Returns the EAA argument as given, including 0 or negative values, and 50 only when the key is
 * absent.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    public class EAA : IDoubleFormula
    {
        # region IDoubleFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double eaa = 50;
            if (arguments.Contains("EAA"))
            {
                eaa = (double)arguments["EAA"];
            }
            return eaa;
        }

        #endregion
    }
}
