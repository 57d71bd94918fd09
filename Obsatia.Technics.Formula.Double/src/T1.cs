/*
 * Returns the T1 argument unchanged, or 0 when the collection has no T1 entry.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    internal class T1 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double T1 = 0.0;
            if (arguments.Contains("T1"))
                T1 = (double)arguments["T1"];
            return T1;
        }
    }
}
