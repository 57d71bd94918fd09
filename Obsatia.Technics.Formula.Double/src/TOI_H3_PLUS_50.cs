/*
 * Returns TOI_H3 plus 50, counting an absent TOI_H3 as 0, so the result without arguments is 50.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class TOI_H3_PLUS_50 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 0;

            if (arguments.Contains("TOI_H3"))
                result = (double)arguments["TOI_H3"];

            return result + 50;
        }
    }
}
