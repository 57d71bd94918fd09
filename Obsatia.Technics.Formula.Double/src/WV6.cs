namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Formula is used to calculate an outer width for the sixth window.
    /// </summary>
    internal class WV6 : IDoubleFormula
    {
        /// <summary>
        /// Formula is used to calculate an outer width for the sixth window.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated outer width for the sixth window.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            // When WV6 is absent the width defaults to 6, unlike the matching height default of
            // 12; the value passes through unchanged, with no extra terms added.
            double value = 6.0;
            
            if(arguments.Contains("WV6"))
            {
                value = (double) arguments["WV6"];
            }

            return value;
        }
    }
}
