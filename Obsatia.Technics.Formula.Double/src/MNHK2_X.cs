/*
 * Returns ZM2 minus the Calr2 result for D1 plus 5, with ZM2 and D1 defaulting to 0.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    class MNHK2_X : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double zm2 = 0.0;
            double r2 = 0.0;

            double valueReturn = 0.0;
            double d1 = 0.0;

            if (arguments.Contains("ZM2"))
                zm2 = (double)arguments["ZM2"];

            if (arguments.Contains("D1"))
                d1 = (double)arguments["D1"];

            r2 = FormuleSubroutines.Calr2(d1);

            // Example: ZM2 = 30, r2 = 10 gives 25, the same expression as MNHK1_X without its sign
            // flip.
            valueReturn = zm2 - r2 + 5;

            return valueReturn;
        }
    }
}
