/*
 * Returns k9 when present, else RD9 with a zero RD9 replaced by 3.0, else 3.0. A present k9 of
 * zero is returned as 0, unlike RD9.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    class K9 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 3.0;

            if (arguments.Contains("k9"))
            {
                result = (double)arguments["k9"];
            }
            else if (arguments.Contains("RD9"))
            {
                result = (double)arguments["RD9"];
                if (result == 0.0)
                    result = 3.0;
            }

            return result;
        }
    }
}
