/*
 * Returns three times DU1, or, when DU1 is absent, three times D1 × 1.2. With neither present the
 * result is 0. DU1 takes precedence over D1, and D1 = 10 gives 36.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class RADIUS3D : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 0;

            if (arguments.Contains("DU1"))
                result = (double)arguments["DU1"];
            else if (arguments.Contains("D1"))
            {
                result = (double)arguments["D1"] * 1.2;
            }

            return result * 3;
        }
    }
}
