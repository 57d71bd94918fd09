/*
 * Sums nine optional arguments that share the suffix 4: LS4, WRDH4, WRDP4, WH4, LMA4, IL4, ISL4,
 * WH24 and KLSRH4. Any absent name is skipped.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class OVS4 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            // Starts at 0, so the result is 0 when none of the names is present.
            double result = 0;

            if (arguments.Contains("LS4"))
                result += (double)arguments["LS4"];

            if (arguments.Contains("WRDH4"))
                result += (double)arguments["WRDH4"];

            if (arguments.Contains("WRDP4"))
                result += (double)arguments["WRDP4"];

            if (arguments.Contains("WH4"))
                result += (double)arguments["WH4"];

            if (arguments.Contains("LMA4"))
                result += (double)arguments["LMA4"];

            if (arguments.Contains("IL4"))
                result += (double)arguments["IL4"];

            if (arguments.Contains("ISL4"))
                result += (double)arguments["ISL4"];

            // WH24 is its own key, separate from WH4, and both are added when present; LS4 = 100,
            // WH4 = 20 and WH24 = 5 give 125.
            if (arguments.Contains("WH24"))
                result += (double)arguments["WH24"];

            if (arguments.Contains("KLSRH4"))
                result += (double)arguments["KLSRH4"];

            return result;
        }
    }
}
