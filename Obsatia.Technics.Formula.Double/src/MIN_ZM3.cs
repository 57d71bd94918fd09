/*
 * Returns the ZM3 argument negated, or 0 when the collection has no ZM3.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    internal class MIN_ZM3 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double ZM3 = 0;
            if (arguments.Contains("ZM3"))
                ZM3 = (double)arguments["ZM3"];
            return -ZM3;
        }
    }
}
