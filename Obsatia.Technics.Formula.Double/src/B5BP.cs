/*
 * Returns the numeric value of the argument named B5BP unchanged, or 0 when it is absent.
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.Double
{
    class B5BP : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double Result = 0;

            if (arguments.Contains("B5BP")) Result = arguments["B5BP"];
            return Result;
        }
    }


}
