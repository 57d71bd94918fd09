/*
 * Returns minus half of H3, so H3 = 80 gives -40; a missing H3 gives 0.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    internal class MIN_HALF_H3 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double H3 = 0.0;
            if (arguments.Contains("H3"))
                H3 = (double)arguments["H3"];
            return -H3 / 2;
        }
    }
}
