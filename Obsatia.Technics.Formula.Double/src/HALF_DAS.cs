/*
 * Halves DAS, defaulting DAS to 50 when absent, so a missing DAS yields 25 and DAS = 30 yields 15.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Half of DAS
    /// </summary>
    class HALF_DAS : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 50.0;

            if (arguments.Contains("DAS"))
                result = (double)arguments["DAS"];
            return result / 2.0;
        }
    }
}
