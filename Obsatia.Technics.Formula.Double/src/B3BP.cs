/*
 * Returns the numeric value of the argument named B3BP unchanged, or 0 when it is absent.
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.Double
{
    class B3BP : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double Result = 0;

            if (arguments.Contains("B3BP")) Result = arguments["B3BP"];
            return Result;
        }
    }


}
