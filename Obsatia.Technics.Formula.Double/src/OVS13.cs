/*
 * Sums nine optional arguments keyed with index 13, from LS13 through KLSRH13, adding each present
 * one once and skipping each missing one, so the result is 0.0 when none are given.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    class OVS13 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double valueReturn = 0.0;

            if (arguments.Contains("LS13"))
                valueReturn += (double)arguments["LS13"];
            if (arguments.Contains("WRDH13"))
                valueReturn += (double)arguments["WRDH13"];
            if (arguments.Contains("WRDP13"))
                valueReturn += (double)arguments["WRDP13"];
            if (arguments.Contains("WH13"))
                valueReturn += (double)arguments["WH13"];
            if (arguments.Contains("LMA13"))
                valueReturn += (double)arguments["LMA13"];
            if (arguments.Contains("IL13"))
                valueReturn += (double)arguments["IL13"];
            if (arguments.Contains("ISL13"))
                valueReturn += (double)arguments["ISL13"];
            // WH213 is the WH2 prefix followed by this formula's index 13, not a key for a
            // separate index.
            if (arguments.Contains("WH213"))
                valueReturn += (double)arguments["WH213"];
            if (arguments.Contains("KLSRH13"))
                valueReturn += (double)arguments["KLSRH13"];

            // Example: LS13 = 13 and WH13 = 20 with the rest absent give 33.
            return valueReturn;
        }
    }
}
