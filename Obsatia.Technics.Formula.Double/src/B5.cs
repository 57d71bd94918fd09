/*
 * Returns the numeric value of the argument named B5 unchanged, or 0.0 when it is absent.
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.Double
{
    class B5 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double returnvalue = 0.0;

            if (arguments.Contains("B5")) returnvalue = arguments["B5"];

            return returnvalue;
        }

    }


}
