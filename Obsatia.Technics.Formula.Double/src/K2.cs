/*
 * Returns k2 when present, else RD2 with a zero RD2 replaced by 3.0, else 3.0. A present k2 of
 * zero is returned as 0, unlike RD2.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    class K2 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 3.0;

            if (arguments.Contains("k2"))
            {
                result = (double)arguments["k2"];
            }
            else if (arguments.Contains("RD2"))
            {
                result = (double)arguments["RD2"];
                if (result == 0.0)
                    result = 3.0;
            }

            return result;
        }
    }
}
