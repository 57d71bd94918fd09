/*
 * Returns k3 when present, else RD3 with a zero RD3 replaced by 3.0, else 3.0. A present k3 of
 * zero is returned as 0, unlike RD3.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    class K3 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 3.0;

            if (arguments.Contains("k3"))
            {
                result = (double)arguments["k3"];
            }
            else if (arguments.Contains("RD3"))
            {
                result = (double)arguments["RD3"];
                if (result == 0.0)
                    result = 3.0;
            }

            return result;
        }
    }
}
