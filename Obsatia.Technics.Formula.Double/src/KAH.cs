/*
 * Chooses a value in stages: KAH when present and nonzero, otherwise D1 or, lacking D1, H1, and
 * 100.0 when the result is still zero.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    class KAH : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 0.0;

            if (arguments.Contains("KAH"))
            {
                result = (double)arguments["KAH"];
            }

            if (result.Equals(0.0))
            {
                // H1 is only consulted when D1 is absent; a D1 of zero skips H1 and ends at 100.0.
                if (arguments.Contains("D1"))
                    result = (double)arguments["D1"];
                else if (arguments.Contains("H1"))
                    result = (double)arguments["H1"];
            }

            if (result.Equals(0.0))
            {
                result = 100.0;
            }

            return result;
        }
    }
}
