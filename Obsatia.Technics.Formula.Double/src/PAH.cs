/*
 * Returns the PAH argument as a double, or 0 when the collection has no PAH entry.
 */
using System;
using Obsatia.Technics.Formula.Double;

namespace Obsatia.Technics.Formula.Double
{
    public class PAH : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double PAH = 0;
            if (arguments.Contains("PAH"))
                PAH = (double)arguments["PAH"];
            return PAH;
        }

    }
}
