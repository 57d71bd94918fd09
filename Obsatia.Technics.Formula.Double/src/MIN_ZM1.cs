/*
 * Returns the ZM1 argument negated, or 0 when the collection has no ZM1.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    internal class MIN_ZM1 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double ZM1 = 0;
            if (arguments.Contains("ZM1"))
                ZM1 = (double)arguments["ZM1"];
            return -ZM1;
        }
    }
}
