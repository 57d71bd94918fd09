/*
 * Returns minus half of H2, so H2 = 80 gives -40; a missing H2 gives 0.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    internal class MIN_HALF_H2 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double H2 = 0.0;
            if (arguments.Contains("H2"))
                H2 = (double)arguments["H2"];
            return -H2 / 2;
        }
    }
}
