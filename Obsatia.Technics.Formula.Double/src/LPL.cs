/*
 * Returns the LPL argument, or 100.0 when it is absent; a present zero is returned as 0.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    class LPL : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double valueReturn = 100.0;
            if (arguments.Contains("LPL"))
            {
                valueReturn = (double)arguments["LPL"];
            }

            return valueReturn;
        }
    }
}
