/*
 * Returns the argument B2 minus 2, treating a missing B2 as 0, so the result is then -2.
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.Double
{
    class B2_MIN_2 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double B2 = 0;
            double Result = 0;


            if (arguments.Contains("B2")) B2 = arguments["B2"];
            Result = B2 - 2;

            return Result;
        }
    }
}
