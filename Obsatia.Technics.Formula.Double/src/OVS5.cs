/*
 * Sums nine optional arguments that share the suffix 5: LS5, WRDH5, WRDP5, WH5, LMA5, IL5, ISL5,
 * WH25 and KLSRH5. Any absent name is skipped.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class OVS5 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            // Starts at 0, so the result is 0 when none of the names is present.
            double result = 0;

            if (arguments.Contains("LS5"))
                result += (double)arguments["LS5"];

            if (arguments.Contains("WRDH5"))
                result += (double)arguments["WRDH5"];

            if (arguments.Contains("WRDP5"))
                result += (double)arguments["WRDP5"];

            if (arguments.Contains("WH5"))
                result += (double)arguments["WH5"];

            if (arguments.Contains("LMA5"))
                result += (double)arguments["LMA5"];

            if (arguments.Contains("IL5"))
                result += (double)arguments["IL5"];

            if (arguments.Contains("ISL5"))
                result += (double)arguments["ISL5"];

            // WH25 is its own key, separate from WH5, and both are added when present; LS5 = 100,
            // WH5 = 20 and WH25 = 5 give 125.
            if (arguments.Contains("WH25"))
                result += (double)arguments["WH25"];

            if (arguments.Contains("KLSRH5"))
                result += (double)arguments["KLSRH5"];

            return result;
        }
    }
}
