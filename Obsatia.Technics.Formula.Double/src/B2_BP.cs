/*
 * Returns the argument stored under the key B2BP, with no underscore, or 0 when that key is
 * absent.
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.Double
{
    class B2_BP : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double Result = 0;

            if (arguments.Contains("B2BP")) Result = arguments["B2BP"];
            return Result;
        }
    }


}
