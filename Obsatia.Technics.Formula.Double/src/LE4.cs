/*
 * Returns LS5 when present, else LE4, else 13.0.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    class LE4 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double le4 = 13.0;
            if (arguments.Contains("LE4"))
            {
                le4 = (double)arguments["LE4"];
            }
            // Checked after LE4, so LS5 overrides LE4 when both are given.
            if (arguments.Contains("LS5"))
            {
                le4 = (double)arguments["LS5"];
            }

            return le4;
        }
    }
}
