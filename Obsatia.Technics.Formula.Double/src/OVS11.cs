/*
 * Sums nine optional arguments keyed with index 11, from LS11 through KLSRH11, adding each present
 * one once and skipping each missing one, so the result is 0.0 when none are given.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    class OVS11 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double valueReturn = 0.0;

            if (arguments.Contains("LS11"))
                valueReturn += (double)arguments["LS11"];
            if (arguments.Contains("WRDH11"))
                valueReturn += (double)arguments["WRDH11"];
            if (arguments.Contains("WRDP11"))
                valueReturn += (double)arguments["WRDP11"];
            if (arguments.Contains("WH11"))
                valueReturn += (double)arguments["WH11"];
            if (arguments.Contains("LMA11"))
                valueReturn += (double)arguments["LMA11"];
            if (arguments.Contains("IL11"))
                valueReturn += (double)arguments["IL11"];
            if (arguments.Contains("ISL11"))
                valueReturn += (double)arguments["ISL11"];
            // WH211 is the WH2 prefix followed by this formula's index 11, not a key for a
            // separate index.
            if (arguments.Contains("WH211"))
                valueReturn += (double)arguments["WH211"];
            if (arguments.Contains("KLSRH11"))
                valueReturn += (double)arguments["KLSRH11"];

            // Example: LS11 = 13 and WH11 = 20 with the rest absent give 33.
            return valueReturn;
        }
    }
}
