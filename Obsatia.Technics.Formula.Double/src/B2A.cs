/*
 * Returns the numeric value of the argument named B2A unchanged, or 0.0 when it is not in the
 * collection.
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.Double
{
    class B2A : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double returnvalue = 0.0;

            if (arguments.Contains("B2A")) returnvalue = arguments["B2A"];

            return returnvalue;
        }

    }


}
