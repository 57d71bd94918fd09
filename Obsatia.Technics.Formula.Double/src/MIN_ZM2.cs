/*
 * Returns the ZM2 argument negated, or 0 when the collection has no ZM2.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    internal class MIN_ZM2 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double ZM2 = 0;
            if (arguments.Contains("ZM2"))
                ZM2 = (double)arguments["ZM2"];
            return -ZM2;
        }
    }
}
