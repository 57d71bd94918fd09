/*
 * Returns the negation of ZM1 minus the Calr2 result for D1 plus 5, with ZM1 and D1 defaulting to
 * 0.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    class MNHK1_X : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double zm1 = 0.0;
            double r2 = 0.0;

            double valueReturn = 0.0;
            double d1 = 0.0;

            if (arguments.Contains("ZM1"))
                zm1 = (double)arguments["ZM1"];

            if (arguments.Contains("D1"))
                d1 = (double)arguments["D1"];

            r2 = FormuleSubroutines.Calr2(d1);

            // Example: ZM1 = 30, r2 = 10 gives -(30 - 10 + 5) = -25.
            valueReturn = (zm1 - r2 + 5) * -1.0;

            return valueReturn;
        }
    }
}
