/*
 * Returns the RAD_H argument as given, or the default 500 when the collection has no RAD_H entry.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    public class RAD_H : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double val = 500.0;
            if (arguments.Contains("RAD_H"))
                val = (double)arguments["RAD_H"];
            return val;
        }
    }
}
