/*
 * Computes (BISTR + B1/2) / B1, which equals BISTR/B1 + 0.5. A zero B1 returns 1.0 instead of
 * dividing.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    internal class RHB_RADIUS : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double BISTR = 0;
            if (arguments.Contains("BISTR"))
                BISTR = (double)arguments["BISTR"];

            double B1 = 0;
            if (arguments.Contains("B1"))
                B1 = (double)arguments["B1"];

            if (B1.Equals(0))
                return 1.0;

            double radius = (BISTR + 0.5 * B1) / B1;
            // With BISTR = 0, the result is exactly 0.5, so it is raised to 0.505.
            if (radius <= 0.5)
                radius = 0.505;
            return radius;
        }
    }
}
