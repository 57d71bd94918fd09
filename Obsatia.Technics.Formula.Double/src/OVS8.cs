/*
 * Sums nine optional arguments that share the suffix 8: LS8, WRDH8, WRDP8, WH8, LMA8, IL8, ISL8,
 * WH28 and KLSRH8. Any absent name is skipped.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class OVS8 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            // Starts at 0, so the result is 0 when none of the names is present.
            double result = 0;

            if (arguments.Contains("LS8"))
                result += (double)arguments["LS8"];

            if (arguments.Contains("WRDH8"))
                result += (double)arguments["WRDH8"];

            if (arguments.Contains("WRDP8"))
                result += (double)arguments["WRDP8"];

            if (arguments.Contains("WH8"))
                result += (double)arguments["WH8"];

            if (arguments.Contains("LMA8"))
                result += (double)arguments["LMA8"];

            if (arguments.Contains("IL8"))
                result += (double)arguments["IL8"];

            if (arguments.Contains("ISL8"))
                result += (double)arguments["ISL8"];

            // WH28 is its own key, separate from WH8, and both are added when present; LS8 = 100,
            // WH8 = 20 and WH28 = 5 give 125.
            if (arguments.Contains("WH28"))
                result += (double)arguments["WH28"];

            if (arguments.Contains("KLSRH8"))
                result += (double)arguments["KLSRH8"];

            return result;
        }
    }
}
