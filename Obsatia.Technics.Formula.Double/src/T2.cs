/*
 * Returns the T2 argument unchanged, or 0 when the collection has no T2 entry.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    internal class T2 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double T2 = 0.0;
            if (arguments.Contains("T2"))
                T2 = (double)arguments["T2"];
            return T2;
        }
    }
}
