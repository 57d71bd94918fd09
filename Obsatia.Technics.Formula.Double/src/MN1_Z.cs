/*
 * Returns 0.87 times the result of FormuleSubroutines.Calh1 on BU1, with BU1 defaulting to 0 when
 * absent.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    class MN1_Z : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double up1 = 0.0;

            double valueReturn = 0.0;
            double bu1 = 0.0;

            if (arguments.Contains("BU1"))
                bu1 = (double)arguments["BU1"];

            up1 = FormuleSubroutines.Calh1(bu1);

            // Example: up1 = 10 gives 8.7.
            valueReturn = up1 * 0.87;

            return valueReturn;
        }
    }
}
