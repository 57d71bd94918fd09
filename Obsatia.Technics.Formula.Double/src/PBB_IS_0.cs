/*
 * Returns 1 when PBB is absent or exactly 0, and 0 for any other value. A missing PBB therefore
 * counts as 0, and PBB = 0.5 gives 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class PBB_IS_0 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double pbb = 0;
            double result = 0;

            if (arguments.Contains("PBB"))
                pbb = (double) arguments["PBB"];

            if (pbb.Equals(0))
                result = 1;

            return result;
        }
    }
}
