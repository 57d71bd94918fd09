/*
 * Returns the S1 argument unchanged, or 0 when the collection has no S1 entry.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    internal class S1 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double S1 = 0.0;
            if (arguments.Contains("S1"))
            {
                S1 = (double)arguments["S1"];
            }

            return S1;
        }
    }
}
