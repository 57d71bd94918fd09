/*
 * Returns the AL argument negated, or 0 when the collection has no AL entry.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    internal class MIN_AL : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double AL = 0;
            if (arguments.Contains("AL"))
            {
                AL = (double)arguments["AL"];
            }

            return -AL;
        }
    }
}
