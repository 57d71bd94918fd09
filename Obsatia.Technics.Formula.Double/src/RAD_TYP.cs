/*
 * Returns the RAD_TYP argument as given, or the default 20 when the collection has no RAD_TYP
 * entry.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    internal class RAD_TYP : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double val = 20.0;
            if (arguments.Contains("RAD_TYP"))
                val = (double)arguments["RAD_TYP"];
            return val;
        }
    }
}
