/*
 * Returns the PBL argument, but 2 when PBL is absent or exactly 0, so the result is never 0.
 */
using System;
using Obsatia.Technics.Formula.Double;

namespace Obsatia.Technics.Formula.Double
{
    public class PBL : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double PBL = 2;
            if (arguments.Contains("PBL") && (double)arguments["PBL"] != 0)
                PBL = (double)arguments["PBL"];
            return PBL;
        }
    }
}
