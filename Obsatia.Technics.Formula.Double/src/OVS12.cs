/*
 * Sums nine optional arguments keyed with index 12, from LS12 through KLSRH12, adding each present
 * one once and skipping each missing one, so the result is 0.0 when none are given.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    class OVS12 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double valueReturn = 0.0;

            if (arguments.Contains("LS12"))
                valueReturn += (double)arguments["LS12"];
            if (arguments.Contains("WRDH12"))
                valueReturn += (double)arguments["WRDH12"];
            if (arguments.Contains("WRDP12"))
                valueReturn += (double)arguments["WRDP12"];
            if (arguments.Contains("WH12"))
                valueReturn += (double)arguments["WH12"];
            if (arguments.Contains("LMA12"))
                valueReturn += (double)arguments["LMA12"];
            if (arguments.Contains("IL12"))
                valueReturn += (double)arguments["IL12"];
            if (arguments.Contains("ISL12"))
                valueReturn += (double)arguments["ISL12"];
            // WH212 is the WH2 prefix followed by this formula's index 12, not a key for a
            // separate index.
            if (arguments.Contains("WH212"))
                valueReturn += (double)arguments["WH212"];
            if (arguments.Contains("KLSRH12"))
                valueReturn += (double)arguments["KLSRH12"];

            // Example: LS12 = 13 and WH12 = 20 with the rest absent give 33.
            return valueReturn;
        }
    }
}
