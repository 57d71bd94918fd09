/*
 * Returns the numeric value of the argument named ADL unchanged, or 0.0 when it is not in the
 * collection.
 */
using System;
using Obsatia.Technics.Formula;
namespace Obsatia.Technics.Formula.Double
{
    public class ADL : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double returnvalue = 0.0;

            if (arguments.Contains("ADL")) returnvalue = arguments["ADL"];
            return returnvalue;

        }
    }
}
