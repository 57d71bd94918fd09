/*
 * Returns BISTR when it is present and non-zero. Otherwise it returns half of B1 when B1 exists
 * (B1 = 120 gives 60), else 50. A B1 that is present but zero gives 0.
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.Double
{
    class BISTR : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double value = 0.0;
            if (arguments.Contains("BISTR"))
            {
                value = arguments["BISTR"];
            }
            if (value.Equals(0))
            {
                if (arguments.Contains("B1"))
                {
                    value = arguments["B1"] * 0.5;
                }
                else
                    value = 50;
            }
            return value;
        }

    }

}
