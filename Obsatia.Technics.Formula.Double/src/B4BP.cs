/*
 * Returns the numeric value of the argument named B4BP unchanged, or 0 when it is absent.
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.Double
{
    class B4BP : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double Result = 0;

            if (arguments.Contains("B4BP")) Result = arguments["B4BP"];
            return Result;
        }
    }


}
