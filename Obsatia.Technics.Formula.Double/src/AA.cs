/*
 * Returns the numeric value of the argument named AA as given, or 0 when that argument is absent.
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.Double
{
    class AA : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double value = 0;
            if (arguments.Contains("AA"))
            {
                value = arguments["AA"];
            }
            return value;
        }

    }


}
