/*
 * Returns -0.5 times SB, so SB = 60 gives -30; a missing SB gives 0.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    internal class MIN_HALF_SB : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double val = 0.0;
            if (arguments.Contains("SB"))
                val = (double)arguments["SB"];
            return -0.5*val;
        }
    }
}
