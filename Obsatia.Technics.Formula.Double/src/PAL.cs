/*
 * Returns the PAL argument as a double, or 0 when the collection has no PAL entry.
 */
using System;
using Obsatia.Technics.Formula.Double;

namespace Obsatia.Technics.Formula.Double
{
    public class PAL : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double PAL = 0;
            if (arguments.Contains("PAL"))
                PAL = (double)arguments["PAL"];
            return PAL;
        }

    }
}
