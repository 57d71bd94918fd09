/*
 * Returns minus half of H1, so H1 = 80 gives -40; a missing H1 gives 0.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    internal class MIN_HALF_H1 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double H1 = 0.0;
            if (arguments.Contains("H1"))
                H1 = (double)arguments["H1"];
            return -H1 / 2;
        }
    }
}
