/*
 * Sums nine optional arguments that share the suffix 2: LS2, WRDH2, WRDP2, WH2, LMA2, IL2, ISL2,
 * WH22 and KLSRH2. Any absent name is skipped.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class OVS2 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            // Starts at 0, so the result is 0 when none of the names is present.
            double result = 0;

            if (arguments.Contains("LS2"))
                result += (double)arguments["LS2"];

            if (arguments.Contains("WRDH2"))
                result += (double)arguments["WRDH2"];

            if (arguments.Contains("WRDP2"))
                result += (double)arguments["WRDP2"];

            if (arguments.Contains("WH2"))
                result += (double)arguments["WH2"];

            if (arguments.Contains("LMA2"))
                result += (double)arguments["LMA2"];

            if (arguments.Contains("IL2"))
                result += (double)arguments["IL2"];

            if (arguments.Contains("ISL2"))
                result += (double)arguments["ISL2"];

            // WH22 is its own key, separate from WH2, and both are added when present; LS2 = 100,
            // WH2 = 20 and WH22 = 5 give 125.
            if (arguments.Contains("WH22"))
                result += (double)arguments["WH22"];

            if (arguments.Contains("KLSRH2"))
                result += (double)arguments["KLSRH2"];

            return result;
        }
    }
}
