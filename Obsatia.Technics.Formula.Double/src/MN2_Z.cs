/*
 * Returns 0.4 of BU1 plus 0.87 of what FormuleSubroutines.Calh1 returns for BU1.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    class MN2_Z : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double valueReturn = 0.0;
            double bu1 = 0.0;
            double up1 = 0.0;

            // A missing BU1 stays 0.0, and Calh1 is still called with that zero.
            if (arguments.Contains("BU1"))
                bu1 = (double)arguments["BU1"];

            up1 = FormuleSubroutines.Calh1(bu1);

            // BU1 enters twice: directly and through Calh1.
            valueReturn = bu1 * 0.4 + (up1 * 0.87);

            return valueReturn;
        }
    }
}
