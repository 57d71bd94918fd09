/*
 * Returns k6 when present, else RD6 with a zero RD6 replaced by 3.0, else 3.0. A present k6 of
 * zero is returned as 0, unlike RD6.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    class K6 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 3.0;

            if (arguments.Contains("k6"))
            {
                result = (double)arguments["k6"];
            }
            else if (arguments.Contains("RD6"))
            {
                result = (double)arguments["RD6"];
                if (result == 0.0)
                    result = 3.0;
            }

            return result;
        }
    }
}
