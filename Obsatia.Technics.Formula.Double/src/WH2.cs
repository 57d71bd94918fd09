namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Formula is used to calculate an outer height for the second window.
    /// </summary>
    internal class WH2 : IDoubleFormula
    {
        /// <summary>
        /// Formula is used to calculate an outer height for the second window.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated outer height for the second window.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            // Without a WH2 argument the height starts at 12; WRDH2 and WRDP2 are added to either
            // base, so WH2 = 100, WRDH2 = 5 and WRDP2 = 3 give 108.
            double value = 12.0;

            if(arguments.Contains("WH2"))
            {
                // The cast to double expects a boxed double, so a boxed int or string stored under
                // WH2 makes this throw instead of converting.
                value = (double) arguments["WH2"];
            }

            if(arguments.Contains("WRDH2"))
            {
                value += (double) arguments["WRDH2"];
            }

            if(arguments.Contains("WRDP2"))
            {
                value += (double) arguments["WRDP2"];
            }

            return value;
        }
    }
}
