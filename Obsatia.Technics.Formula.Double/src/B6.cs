/*
 * Returns the numeric value of the argument named B6 unchanged, or 0 when it is absent.
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.Double
{
    class B6 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double returnVal = 0;

            if (arguments.Contains("B6")) returnVal = arguments["B6"];

            return returnVal;
        }

    }


}
