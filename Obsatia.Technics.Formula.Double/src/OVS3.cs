/*
 * Sums nine optional arguments that share the suffix 3: LS3, WRDH3, WRDP3, WH3, LMA3, IL3, ISL3,
 * WH23 and KLSRH3. Any absent name is skipped.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class OVS3 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            // Starts at 0, so the result is 0 when none of the names is present.
            double result = 0;

            if (arguments.Contains("LS3"))
                result += (double)arguments["LS3"];

            if (arguments.Contains("WRDH3"))
                result += (double)arguments["WRDH3"];

            if (arguments.Contains("WRDP3"))
                result += (double)arguments["WRDP3"];

            if (arguments.Contains("WH3"))
                result += (double)arguments["WH3"];

            if (arguments.Contains("LMA3"))
                result += (double)arguments["LMA3"];

            if (arguments.Contains("IL3"))
                result += (double)arguments["IL3"];

            if (arguments.Contains("ISL3"))
                result += (double)arguments["ISL3"];

            // WH23 is its own key, separate from WH3, and both are added when present; LS3 = 100,
            // WH3 = 20 and WH23 = 5 give 125.
            if (arguments.Contains("WH23"))
                result += (double)arguments["WH23"];

            if (arguments.Contains("KLSRH3"))
                result += (double)arguments["KLSRH3"];

            return result;
        }
    }
}
