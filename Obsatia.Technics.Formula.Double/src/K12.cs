/*
 * Returns k12 when present, else RD12 with a zero RD12 replaced by 3.0, else 3.0. A present k12 of
 * zero is returned as 0, unlike RD12.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    class K12 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 3.0;

            if (arguments.Contains("k12"))
            {
                result = (double)arguments["k12"];
            }
            else if (arguments.Contains("RD12"))
            {
                result = (double)arguments["RD12"];
                if (result == 0.0)
                    result = 3.0;
            }

            return result;
        }
    }
}
