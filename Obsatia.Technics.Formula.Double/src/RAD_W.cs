/*
 * Returns the RAD_W argument as given, or the default 90 when the collection has no RAD_W entry.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    internal class RAD_W : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double val = 90.0;
            if (arguments.Contains("RAD_W"))
                val = (double)arguments["RAD_W"];
            return val;
        }
    }
}
