/*
 * Returns the PBB argument, but 2 when PBB is absent or exactly 0, so the result is never 0.
 */
using System;
using Obsatia.Technics.Formula.Double;

namespace Obsatia.Technics.Formula.Double
{
    public class PBB : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double PBB = 2;
            if (arguments.Contains("PBB") && (double)arguments["PBB"] != 0)
                PBB = (double)arguments["PBB"];
            return PBB;
        }

    }
}
