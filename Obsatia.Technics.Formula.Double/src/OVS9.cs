/*
 * Sums nine optional arguments that share the suffix 9: LS9, WRDH9, WRDP9, WH9, LMA9, IL9, ISL9,
 * WH29 and KLSRH9. Any absent name is skipped.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class OVS9 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            // Starts at 0, so the result is 0 when none of the names is present.
            double result = 0;

            if (arguments.Contains("LS9"))
                result += (double)arguments["LS9"];

            if (arguments.Contains("WRDH9"))
                result += (double)arguments["WRDH9"];

            if (arguments.Contains("WRDP9"))
                result += (double)arguments["WRDP9"];

            if (arguments.Contains("WH9"))
                result += (double)arguments["WH9"];

            if (arguments.Contains("LMA9"))
                result += (double)arguments["LMA9"];

            if (arguments.Contains("IL9"))
                result += (double)arguments["IL9"];

            if (arguments.Contains("ISL9"))
                result += (double)arguments["ISL9"];

            // WH29 is its own key, separate from WH9, and both are added when present; LS9 = 100,
            // WH9 = 20 and WH29 = 5 give 125.
            if (arguments.Contains("WH29"))
                result += (double)arguments["WH29"];

            if (arguments.Contains("KLSRH9"))
                result += (double)arguments["KLSRH9"];

            return result;
        }
    }
}
