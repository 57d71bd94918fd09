/*
 * Returns the value of the argument named B, not one named BA, or 0 when B is absent.
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.Double
{
    class BA : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double returnValue = 0;


            if (arguments.Contains("B"))
            {
                returnValue = arguments["B"];
            }

            return returnValue;
        }

    }


}
