namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Formula is used to calculate an outer height for the sixth window.
    /// </summary>
    internal class WH6 : IDoubleFormula
    {
        /// <summary>
        /// Formula is used to calculate an outer height for the sixth window.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated outer height for the sixth window.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            // Without a WH6 argument the height starts at 12; WRDH6 and WRDP6 are added to either
            // base, so WH6 = 100, WRDH6 = 5 and WRDP6 = 3 give 108.
            double value = 12.0;

            if(arguments.Contains("WH6"))
            {
                // The cast to double expects a boxed double, so a boxed int or string stored under
                // WH6 makes this throw instead of converting.
                value = (double) arguments["WH6"];
            }

            if(arguments.Contains("WRDH6"))
            {
                value += (double) arguments["WRDH6"];
            }

            if(arguments.Contains("WRDP6"))
            {
                value += (double) arguments["WRDP6"];
            }

            return value;
        }
    }
}
