/*
 * Returns the argument AE as given, including zero, and returns 90 only when the argument is
 * absent.
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.Double
{
    class AE : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double value = 90.0;
            if (arguments.Contains("AE"))
            {
                value = arguments["AE"];
            }
            return value;
        }

    }
}
