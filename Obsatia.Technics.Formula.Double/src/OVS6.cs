/*
 * Sums nine optional arguments that share the suffix 6: LS6, WRDH6, WRDP6, WH6, LMA6, IL6, ISL6,
 * WH26 and KLSRH6. Any absent name is skipped.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class OVS6 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            // Starts at 0, so the result is 0 when none of the names is present.
            double result = 0;

            if (arguments.Contains("LS6"))
                result += (double)arguments["LS6"];

            if (arguments.Contains("WRDH6"))
                result += (double)arguments["WRDH6"];

            if (arguments.Contains("WRDP6"))
                result += (double)arguments["WRDP6"];

            if (arguments.Contains("WH6"))
                result += (double)arguments["WH6"];

            if (arguments.Contains("LMA6"))
                result += (double)arguments["LMA6"];

            if (arguments.Contains("IL6"))
                result += (double)arguments["IL6"];

            if (arguments.Contains("ISL6"))
                result += (double)arguments["ISL6"];

            // WH26 is its own key, separate from WH6, and both are added when present; LS6 = 100,
            // WH6 = 20 and WH26 = 5 give 125.
            if (arguments.Contains("WH26"))
                result += (double)arguments["WH26"];

            if (arguments.Contains("KLSRH6"))
                result += (double)arguments["KLSRH6"];

            return result;
        }
    }
}
