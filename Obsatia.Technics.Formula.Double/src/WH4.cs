namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Formula is used to calculate an outer height for the fourth window.
    /// </summary>
    internal class WH4 : IDoubleFormula
    {
        /// <summary>
        /// Formula is used to calculate an outer height for the fourth window.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated outer height for the fourth window.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            // Without a WH4 argument the height starts at 12; WRDH4 and WRDP4 are added to either
            // base, so WH4 = 100, WRDH4 = 5 and WRDP4 = 3 give 108.
            double value = 12.0;

            if(arguments.Contains("WH4"))
            {
                // The cast to double expects a boxed double, so a boxed int or string stored under
                // WH4 makes this throw instead of converting.
                value = (double) arguments["WH4"];
            }

            if(arguments.Contains("WRDH4"))
            {
                value += (double) arguments["WRDH4"];
            }

            if(arguments.Contains("WRDP4"))
            {
                value += (double) arguments["WRDP4"];
            }

            return value;
        }
    }
}
