/*
 * Reads HMBH and HBH, defaulting each to 0 when absent, and hands both to
 * FormuleSubroutines.CalLe3, whose result is returned unchanged.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    class LE3 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double HMBH = 0.0;
            double HBH = 0.0;
            double le3 = 0.0;

            if (arguments.Contains("HMBH"))
                HMBH = (double)arguments["HMBH"];

            if (arguments.Contains("HBH"))
                HBH = (double)arguments["HBH"];

            // Argument order matters here: HMBH is passed first, HBH second.
            le3 = FormuleSubroutines.CalLe3(HMBH, HBH);
            return le3;
        }
    }
}
