/*
 * Returns the ROB argument as a double, or 0 when the collection has no ROB entry.
 */
using System;
using Obsatia.Technics.Formula.Double;

namespace Obsatia.Technics.Formula.Double
{
    public class ROB : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double ROB = 0;
            if (arguments.Contains("ROB"))
                ROB = (double)arguments["ROB"];
            return ROB;
        }

    }
}
