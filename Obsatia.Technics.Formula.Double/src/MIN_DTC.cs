/*
 * Returns the negated DTC, falling back to half of RAD_W, then 0. DTC is read last, so it wins
 * when both are present.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    internal class MIN_DTC : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double DTC = 0;
            if (arguments.Contains("RAD_W"))
                DTC = (double)arguments["RAD_W"] * 0.5;
            if (arguments.Contains("DTC"))
                DTC = (double)arguments["DTC"];
            return -DTC;
        }
    }
}
