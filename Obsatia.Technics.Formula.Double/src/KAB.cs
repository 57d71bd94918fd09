/*
 * Returns the KAB argument, using 65.0 both when KAB is absent and when it equals zero.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    class KAB : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 65.0;

            if (arguments.Contains("KAB"))
            {
                result = (double)arguments["KAB"];
            }

            // So KAB = 0 gives 65.0, while KAB = -1 is returned as is.
            if( result.Equals(0.0) )
                result = 65.0;

            return result;
        }
    }
}
