/*
 * Returns k4 when present, else RD4 with a zero RD4 replaced by 3.0, else 3.0. A present k4 of
 * zero is returned as 0, unlike RD4.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    class K4 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 3.0;

            if (arguments.Contains("k4"))
            {
                result = (double)arguments["k4"];
            }
            else if (arguments.Contains("RD4"))
            {
                result = (double)arguments["RD4"];
                if (result == 0.0)
                    result = 3.0;
            }

            return result;
        }
    }
}
