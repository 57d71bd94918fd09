namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Formula is used to calculate an outer height for the fifth window.
    /// </summary>
    internal class WH5 : IDoubleFormula
    {
        /// <summary>
        /// Formula is used to calculate an outer height for the fifth window.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated outer height for the fifth window.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            // Without a WH5 argument the height starts at 12; WRDH5 and WRDP5 are added to either
            // base, so WH5 = 100, WRDH5 = 5 and WRDP5 = 3 give 108.
            double value = 12.0;

            if(arguments.Contains("WH5"))
            {
                // The cast to double expects a boxed double, so a boxed int or string stored under
                // WH5 makes this throw instead of converting.
                value = (double) arguments["WH5"];
            }

            if(arguments.Contains("WRDH5"))
            {
                value += (double) arguments["WRDH5"];
            }

            if(arguments.Contains("WRDP5"))
            {
                value += (double) arguments["WRDP5"];
            }

            return value;
        }
    }
}
