/*
 * Returns a quarter of the B argument, or 0 when B is absent; B = 80 gives 20.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    class KWART_B : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double B = 0.0;
            if (arguments.Contains("B"))
                B = (double)arguments["B"];
            return B / 4;
        }
    }
}
