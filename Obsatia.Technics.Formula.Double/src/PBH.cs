/*
 * Returns the PBH argument, but 2 when PBH is absent or exactly 0, so the result is never 0.
 */
using System;
using Obsatia.Technics.Formula.Double;

namespace Obsatia.Technics.Formula.Double
{
    public class PBH : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double PBH = 2;
            if (arguments.Contains("PBH") && (double)arguments["PBH"] != 0)
                PBH = (double)arguments["PBH"];
            return PBH;
        }
    }
}
