namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Formula is used to calculate an outer width for the fourth window.
    /// </summary>
    internal class WV4 : IDoubleFormula
    {
        /// <summary>
        /// Formula is used to calculate an outer width for the fourth window.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated outer width for the fourth window.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            // When WV4 is absent the width defaults to 6, unlike the matching height default of
            // 12; the value passes through unchanged, with no extra terms added.
            double value = 6.0;
            
            if(arguments.Contains("WV4"))
            {
                value = (double) arguments["WV4"];
            }

            return value;
        }
    }
}
