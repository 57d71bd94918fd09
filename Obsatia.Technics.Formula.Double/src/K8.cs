/*
 * Returns k8 when present, else RD8 with a zero RD8 replaced by 3.0, else 3.0. A present k8 of
 * zero is returned as 0, unlike RD8.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    class K8 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 3.0;

            if (arguments.Contains("k8"))
            {
                result = (double)arguments["k8"];
            }
            else if (arguments.Contains("RD8"))
            {
                result = (double)arguments["RD8"];
                if (result == 0.0)
                    result = 3.0;
            }

            return result;
        }
    }
}
