/*
 * Scales the B1 argument by 1.2; a missing B1 counts as 0, so B1 = 50 gives 60.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    class B1x1_2 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double B1 = 0.0;
            if (arguments.Contains("B1"))
                B1 = (double)arguments["B1"];

            return B1 * 1.2;
        }
    }
}
