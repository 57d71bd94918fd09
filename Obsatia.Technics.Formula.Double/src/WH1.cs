namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Formula is used to calculate an outer height for the first window.
    /// </summary>
    internal class WH1 : IDoubleFormula
    {
        /// <summary>
        /// Formula is used to calculate an outer height for the first window.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated outer height for the first window.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            // Without a WH1 argument the height starts at 12; the two WRD values are added to
            // whichever base is used, so WH1 = 100, WRDH1 = 5 and WRDP1 = 3 give 108.
            double value = 12.0;

            if(arguments.Contains("WH1"))
            {
                // The cast to double expects a boxed double, so a boxed int or string stored under
                // WH1 makes this throw instead of converting.
                value = (double) arguments["WH1"];
            }

            if(arguments.Contains("WRDH1"))
            {
                value += (double) arguments["WRDH1"];
            }

            if(arguments.Contains("WRDP1"))
            {
                value += (double) arguments["WRDP1"];
            }

            return value;
        }
    }
}
