/*
 * Returns the ROL argument as a double, or 0 when the collection has no ROL entry.
 */
using System;
using Obsatia.Technics.Formula.Double;

namespace Obsatia.Technics.Formula.Double
{
    public class ROL : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double ROL = 0;
            if (arguments.Contains("ROL"))
                ROL = (double)arguments["ROL"];
            return ROL;
        }

    }
}
