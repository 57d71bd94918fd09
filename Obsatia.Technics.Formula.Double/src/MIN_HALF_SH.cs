/*
 * Returns -0.5 times SH, so SH = 60 gives -30; a missing SH gives 0.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    internal class MIN_HALF_SH : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double val = 0.0;
            if (arguments.Contains("SH"))
                val = (double)arguments["SH"];
            return -0.5 * val;
        }
    }
}
