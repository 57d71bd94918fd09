/*
 * Sums nine optional arguments keyed with index 10, from LS10 through KLSRH10, adding each present
 * one once and skipping each missing one, so the result is 0.0 when none are given.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    class OVS10 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double valueReturn = 0.0;

            if (arguments.Contains("LS10"))
                valueReturn += (double)arguments["LS10"];
            if (arguments.Contains("WRDH10"))
                valueReturn += (double)arguments["WRDH10"];
            if (arguments.Contains("WRDP10"))
                valueReturn += (double)arguments["WRDP10"];
            if (arguments.Contains("WH10"))
                valueReturn += (double)arguments["WH10"];
            if (arguments.Contains("LMA10"))
                valueReturn += (double)arguments["LMA10"];
            if (arguments.Contains("IL10"))
                valueReturn += (double)arguments["IL10"];
            if (arguments.Contains("ISL10"))
                valueReturn += (double)arguments["ISL10"];
            // WH210 is the WH2 prefix followed by this formula's index 10, not a key for a
            // separate index.
            if (arguments.Contains("WH210"))
                valueReturn += (double)arguments["WH210"];
            if (arguments.Contains("KLSRH10"))
                valueReturn += (double)arguments["KLSRH10"];

            // Example: LS10 = 13 and WH10 = 20 with the rest absent give 33.
            return valueReturn;
        }
    }
}
