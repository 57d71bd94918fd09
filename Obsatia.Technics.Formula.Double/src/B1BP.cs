/*
 * Returns the numeric value of the argument named B1BP unchanged, or 0 when it is absent.
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.Double
{
    class B1BP : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double Result = 0;

            if (arguments.Contains("B1BP")) Result = arguments["B1BP"];
            return Result;
        }
    }


}
