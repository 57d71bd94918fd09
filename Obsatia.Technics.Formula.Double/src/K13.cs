/*
 * Returns k13 when present, else RD13 with a zero RD13 replaced by 3.0, else 3.0. A present k13 of
 * zero is returned as 0, unlike RD13.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    class K13 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 3.0;

            if (arguments.Contains("k13"))
            {
                result = (double)arguments["k13"];
            }
            else if (arguments.Contains("RD13"))
            {
                result = (double)arguments["RD13"];
                if (result == 0.0)
                    result = 3.0;
            }

            return result;
        }
    }
}
