/*
 * Returns 0.7 times the L argument, or 0 when L is absent; L = 100 gives 70.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    class Lx07 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double L = 0.0;
            if (arguments.Contains("L"))
                L = (double)arguments["L"];
            return L * 0.7;
        }
    }
}
