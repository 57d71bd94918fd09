/*
 * Returns k14 when present, else RD14 with a zero RD14 replaced by 3.0, else 3.0. A present k14 of
 * zero is returned as 0, unlike RD14.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    class K14 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 3.0;

            if (arguments.Contains("k14"))
            {
                result = (double)arguments["k14"];
            }
            else if (arguments.Contains("RD14"))
            {
                result = (double)arguments["RD14"];
                if (result == 0.0)
                    result = 3.0;
            }

            return result;
        }
    }
}
