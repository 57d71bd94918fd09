/*
 * Sums nine optional arguments that share the suffix 7: LS7, WRDH7, WRDP7, WH7, LMA7, IL7, ISL7,
 * WH27 and KLSRH7. Any absent name is skipped.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class OVS7 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            // Starts at 0, so the result is 0 when none of the names is present.
            double result = 0;

            if (arguments.Contains("LS7"))
                result += (double)arguments["LS7"];

            if (arguments.Contains("WRDH7"))
                result += (double)arguments["WRDH7"];

            if (arguments.Contains("WRDP7"))
                result += (double)arguments["WRDP7"];

            if (arguments.Contains("WH7"))
                result += (double)arguments["WH7"];

            if (arguments.Contains("LMA7"))
                result += (double)arguments["LMA7"];

            if (arguments.Contains("IL7"))
                result += (double)arguments["IL7"];

            if (arguments.Contains("ISL7"))
                result += (double)arguments["ISL7"];

            // WH27 is its own key, separate from WH7, and both are added when present; LS7 = 100,
            // WH7 = 20 and WH27 = 5 give 125.
            if (arguments.Contains("WH27"))
                result += (double)arguments["WH27"];

            if (arguments.Contains("KLSRH7"))
                result += (double)arguments["KLSRH7"];

            return result;
        }
    }
}
