/*
 * Returns k5 when present, else RD5 with a zero RD5 replaced by 3.0, else 3.0. A present k5 of
 * zero is returned as 0, unlike RD5.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    class K5 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 3.0;

            if (arguments.Contains("k5"))
            {
                result = (double)arguments["k5"];
            }
            else if (arguments.Contains("RD5"))
            {
                result = (double)arguments["RD5"];
                if (result == 0.0)
                    result = 3.0;
            }

            return result;
        }
    }
}
