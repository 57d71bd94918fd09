/*
 * Returns the VORM argument unchanged, or 0 when the collection has no VORM entry.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    public class VORM : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double val = 0.0;
            if(arguments.Contains("VORM"))
                val = (double) arguments["VORM"] ;
            return val;
        }
    }
}
