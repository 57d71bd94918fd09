/*
 * Returns VDY when present, otherwise a tenth of H, otherwise 10. VDY wins even when H is also
 * supplied, and H = 250 alone gives 25.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    public class VDY : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double val = 10.0;
            if (arguments.Contains("VDY"))
            {
                val = (double) arguments["VDY"];
            }
            else if (arguments.Contains("H"))
            {
                val = 0.1*(double) arguments["H"];
            }
            return val;
        }
    }
}
