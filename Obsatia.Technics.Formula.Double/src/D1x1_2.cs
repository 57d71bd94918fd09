/*
 * Returns the D1 argument multiplied by 1.2, or 0 when D1 is absent; for example D1 = 50 gives 60.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class D1x1_2 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 0;

            if (arguments.Contains("D1"))
            {
                result = (double)arguments["D1"];
            }

            return result * 1.2;
        }
    }
}
