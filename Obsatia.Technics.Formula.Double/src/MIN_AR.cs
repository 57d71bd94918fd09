/*
 * Returns the AR argument negated, or 0 when the collection has no AR entry.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    internal class MIN_AR : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double AR = 0;
            if (arguments.Contains("AR"))
            {
                AR = (double)arguments["AR"];
            }

            return -AR;
        }
    }
}
