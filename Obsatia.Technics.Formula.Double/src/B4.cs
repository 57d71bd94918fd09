/*
 * Returns the numeric value of the argument named B4 unchanged, or 0.0 when it is absent.
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.Double
{
    class B4 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double returnvalue = 0.0;

            if (arguments.Contains("B4")) returnvalue = arguments["B4"];
            return returnvalue;
        }
    }
}
