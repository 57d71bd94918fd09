/*
 * Returns 0 only when POSMN is present and exactly 2. An absent POSMN or any other value yields 1,
 * so the result is always the opposite of POSMN_2.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula("POSMN_1")]
    public class POSMN_1 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double posmn = 0;
            double result = 1;

            if (arguments.Contains("POSMN"))
            {
                posmn = (double)arguments["POSMN"];
                if (posmn.Equals(2))
                    result = 0;
            }

            return result;
        }
    }
}
