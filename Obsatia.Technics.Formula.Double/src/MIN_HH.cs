/*
 * Returns the HH argument negated, or 0 when the collection holds no HH entry.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    internal class MIN_HH : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double HH = 0;
            if (arguments.Contains("HH"))
            {
                HH = (double)arguments["HH"];
            }

            return -HH;
        }
    }
}
