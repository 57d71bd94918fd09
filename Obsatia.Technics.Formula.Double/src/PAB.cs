/*
 * Returns the PAB argument, but 2 when PAB is absent or exactly 0, so the result is never 0.
 */
using System;
using Obsatia.Technics.Formula.Double;

namespace Obsatia.Technics.Formula.Double
{
    public class PAB : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double PAB = 2;
            if (arguments.Contains("PAB") && (double)arguments["PAB"] != 0)
                PAB = (double)arguments["PAB"];
            return PAB;
        }

    }
}
