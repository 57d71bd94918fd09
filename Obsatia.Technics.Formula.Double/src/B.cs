/*
 * Returns the numeric value of the argument named B unchanged, or 0.0 when it is absent.
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.Double
{
    class B : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double Result = 0.0;

            if (arguments.Contains("B")) Result = arguments["B"];
            return Result;
        }

    }


}
