/*
 * Returns the argument B1 minus 2, so B1 = 50 gives 48 and a missing B1 gives -2.
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.Double
{
    class B1_MIN_2 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double Result = 0;

            if (arguments.Contains("B1")) Result = arguments["B1"];
            return Result - 2;
        }

    }

}
