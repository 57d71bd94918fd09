namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Formula is used to calculate an outer height for the third window.
    /// </summary>
    internal class WH3 : IDoubleFormula
    {
        /// <summary>
        /// Formula is used to calculate an outer height for the third window.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated outer height for the third window.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            // Without a WH3 argument the height starts at 12; WRDH3 and WRDP3 are added to either
            // base, so WH3 = 100, WRDH3 = 5 and WRDP3 = 3 give 108.
            double value = 12.0;

            if(arguments.Contains("WH3"))
            {
                // The cast to double expects a boxed double, so a boxed int or string stored under
                // WH3 makes this throw instead of converting.
                value = (double) arguments["WH3"];
            }

            if(arguments.Contains("WRDH3"))
            {
                value += (double) arguments["WRDH3"];
            }

            if(arguments.Contains("WRDP3"))
            {
                value += (double) arguments["WRDP3"];
            }

            return value;
        }
    }
}
