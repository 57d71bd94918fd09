/*
 * Returns the numeric value of the argument named ADH unchanged, or 0.0 when no such argument was
 * supplied.
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.Double
{
    class ADH : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double value = 0.0;
            if (arguments.Contains("ADH"))
            {
                value = arguments["ADH"];
            }
            return value;
        }

    }



}
