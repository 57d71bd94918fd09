namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Formula is used to calculate an outer width for the first window.
    /// </summary>
    internal class WV1 : IDoubleFormula
    {
        /// <summary>
        /// Formula is used to calculate an outer width for the first window.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated outer width for the first window.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            // When WV1 is absent the width defaults to 6, unlike the matching height default of
            // 12; the value passes through unchanged, with no extra terms added.
            double value = 6.0;
            
            if(arguments.Contains("WV1"))
            {
                value = (double) arguments["WV1"];
            }

            return value;
        }
    }
}
