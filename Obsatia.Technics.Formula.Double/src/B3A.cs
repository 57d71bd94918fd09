/*
 * Returns the argument B3A as given, including zero, and returns 5.0 only when it is absent.
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.Double
{
    class B3A : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double returnvalue = 5.0;

            if (arguments.Contains("B3A")) returnvalue = arguments["B3A"];

            return returnvalue;
        }

    }


}
