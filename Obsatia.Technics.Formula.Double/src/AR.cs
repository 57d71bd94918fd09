/*
 * Returns the numeric value of the argument named AR unchanged, or 0.0 when no such argument was
 * supplied.
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.Double
{
    class AR : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double value = 0.0;
            if (arguments.Contains("AR"))
            {
                value = arguments["AR"];
            }
            return value;
        }

    }


}
