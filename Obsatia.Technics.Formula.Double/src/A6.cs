/*
 * Reads n6, defaulting to 4, and returns 90 divided by a quarter of it, plus one: 4 gives 91, 8
 * gives 46.
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.Double
{
    class A6 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double N1 = 4;
            if (arguments.Contains("n6")) N1 = arguments["n6"];
            return 90.0 / (N1 / 4) + 1;
        }

    }
}
