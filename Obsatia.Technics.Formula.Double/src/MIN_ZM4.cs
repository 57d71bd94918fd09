/*
 * Returns the ZM4 argument negated, or 0 when the collection has no ZM4.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    internal class MIN_ZM4 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double ZM4 = 0;
            if (arguments.Contains("ZM4"))
                ZM4 = (double)arguments["ZM4"];
            return -ZM4;
        }
    }
}
