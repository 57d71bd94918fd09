/*
 * Returns three quarters of the argument B, so B = 40 gives 30; a missing B gives 0.
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.Double
{
    class B075 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double Result = 0;

            if (arguments.Contains("B")) Result = arguments["B"];
            return Result * 0.75;
        }

    }
}
