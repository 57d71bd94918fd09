/*
 * Returns the argument B2 minus 100, so B2 = 250 gives 150 and a missing B2 gives -100.
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.Double
{
    class B2_MIN_100 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double Result = 0;

            if (arguments.Contains("B2")) Result = arguments["B2"];
            return Result - 100;
        }

    }



}
