/*
 * Returns the argument whose name includes the percent signs, %ARM%, or 150 when no argument by
 * that name exists.
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.Double
{
    class ARM : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double value = 150.0;
            if (arguments.Contains("%ARM%"))
            {
                value = arguments["%ARM%"];
            }
            return value;
        }

    }


}
