/*
 * Sums nine optional arguments keyed with index 1, from LS1 through KLSRH1, adding each present
 * one once and skipping each missing one, so the result is 0.0 when none are given.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    class OVS1 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double valueReturn = 0.0;

            if (arguments.Contains("LS1"))
                valueReturn += (double)arguments["LS1"];
            if (arguments.Contains("WRDH1"))
                valueReturn += (double)arguments["WRDH1"];
            if (arguments.Contains("WRDP1"))
                valueReturn += (double)arguments["WRDP1"];
            if (arguments.Contains("WH1"))
                valueReturn += (double)arguments["WH1"];
            if (arguments.Contains("LMA1"))
                valueReturn += (double)arguments["LMA1"];
            if (arguments.Contains("IL1"))
                valueReturn += (double)arguments["IL1"];
            if (arguments.Contains("ISL1"))
                valueReturn += (double)arguments["ISL1"];
            // WH21 is the WH2 prefix followed by this formula's index 1, the same pattern as WH210
            // in OVS10.
            if (arguments.Contains("WH21"))
                valueReturn += (double)arguments["WH21"];
            if (arguments.Contains("KLSRH1"))
                valueReturn += (double)arguments["KLSRH1"];
            
            // Example: LS1 = 13 and WH1 = 20 with the rest absent give 33.
            return valueReturn;
        }
    }
}
