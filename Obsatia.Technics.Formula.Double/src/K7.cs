/*
 * Returns k7 when present, else RD7 with a zero RD7 replaced by 3.0, else 3.0. A present k7 of
 * zero is returned as 0, unlike RD7.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    class K7 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 3.0;

            if (arguments.Contains("k7"))
            {
                result = (double)arguments["k7"];
            }
            else if (arguments.Contains("RD7"))
            {
                result = (double)arguments["RD7"];
                if (result == 0.0)
                    result = 3.0;
            }

            return result;
        }
    }
}
