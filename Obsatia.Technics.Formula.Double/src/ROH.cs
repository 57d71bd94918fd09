/*
 * Returns the ROH argument as a double, or 0 when the collection has no ROH entry.
 */
using System;
using Obsatia.Technics.Formula.Double;

namespace Obsatia.Technics.Formula.Double
{
    public class ROH : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double ROH = 0;
            if (arguments.Contains("ROH"))
                ROH = (double)arguments["ROH"];
            return ROH;
        }

    }
}
