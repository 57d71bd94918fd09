/*
 * Returns the T3 argument unchanged, or 0 when the collection has no T3 entry.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    internal class T3 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double T3 = 0.0;
            if (arguments.Contains("T3"))
                T3 = (double)arguments["T3"];
            return T3;
        }
    }
}
