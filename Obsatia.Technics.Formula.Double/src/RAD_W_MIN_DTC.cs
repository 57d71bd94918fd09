/*
 * Returns RAD_W minus DTC, with defaults of 90 and 50. Each falls back on its own, so an empty
 * collection yields 40.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    internal class RAD_W_MIN_DTC : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double RAD_W = 90;
            if (arguments.Contains("RAD_W"))
                RAD_W = (double)arguments["RAD_W"];
            double DTC = 50.0;
            if (arguments.Contains("DTC"))
                DTC = (double)arguments["DTC"];
            return RAD_W - DTC;
        }
    }
}
