/*
 * Returns half of D1 plus 7, so D1 = 40 gives 27; without D1 it returns 7.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    class HALF_D1_PLUS_7 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 7.0;

            if (arguments.Contains("D1"))
            {
                result = (double)arguments["D1"] * 0.5;
                result += 7.0;
            }

            return result;
        }
    }
}
