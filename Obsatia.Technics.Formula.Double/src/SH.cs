/*
 * Returns the SH argument unchanged, or 0 when the collection has no SH entry.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    internal class SH : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double SH = 0.0;
            if (arguments.Contains("SH"))
            {
                SH = (double)arguments["SH"];
            }
            return SH;
        }
    }
}
