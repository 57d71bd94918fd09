/*
 * Combines r2 from FormuleSubroutines.Calr2 on D1 and up1 from Calh1 on BU1, both inputs
 * defaulting to 0, and returns 0.8 * r2 - 0.5 * up1.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    class MN2_X : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double r2 = 0.0;
            double up1 = 0.0;

            double valueReturn = 0.0;
            double d1 = 0.0;
            double bu1 = 0.0;

            if (arguments.Contains("D1"))
                d1 = (double)arguments["D1"];

            if (arguments.Contains("BU1"))
                bu1 = (double)arguments["BU1"];

            r2 = FormuleSubroutines.Calr2(d1);

            up1 = FormuleSubroutines.Calh1(bu1);

            // Example: r2 = 10, up1 = 4 gives 8 - 2 = 6.
            valueReturn = r2 * 0.8 - up1 * 0.5;

            return valueReturn;
        }
    }
}
