/*
 * Returns 1 only when POSMN is present and exactly 2, and 0 otherwise. For any input, its result
 * plus that of POSMN_1 equals 1.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula("POSMN_2")]
    public class POSMN_2 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double posmn = 0;
            double result = 0;

            if (arguments.Contains("POSMN"))
            {
                posmn = (double)arguments["POSMN"];
                if (posmn.Equals(2))
                    result = 1;
            }

            return result;
        }
    }
}
