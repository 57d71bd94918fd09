/*
 * Sums nine optional arguments that share the suffix 14: LS14, WRDH14, WRDP14, WH14, LMA14, IL14,
 * ISL14, WH214 and KLSRH14. Any absent name is skipped.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class OVS14 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            // Starts at 0, so the result is 0 when none of the names is present.
            double result = 0;

            if (arguments.Contains("LS14"))
                result += (double)arguments["LS14"];

            if (arguments.Contains("WRDH14"))
                result += (double)arguments["WRDH14"];

            if (arguments.Contains("WRDP14"))
                result += (double)arguments["WRDP14"];

            if (arguments.Contains("WH14"))
                result += (double)arguments["WH14"];

            if (arguments.Contains("LMA14"))
                result += (double)arguments["LMA14"];

            if (arguments.Contains("IL14"))
                result += (double)arguments["IL14"];

            if (arguments.Contains("ISL14"))
                result += (double)arguments["ISL14"];

            // WH214 is its own key, separate from WH14, and both are added when present; LS14 =
            // 100, WH14 = 20 and WH214 = 5 give 125.
            if (arguments.Contains("WH214"))
                result += (double)arguments["WH214"];

            if (arguments.Contains("KLSRH14"))
                result += (double)arguments["KLSRH14"];

            return result;
        }
    }
}
