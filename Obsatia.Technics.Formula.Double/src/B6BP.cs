/*
 * Returns the numeric value of the argument named B6BP unchanged, or 0 when it is absent.
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.Double
{
    class B6BP : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double Result = 0;

            if (arguments.Contains("B6BP")) Result = arguments["B6BP"];
            return Result;
        }
    }


}
