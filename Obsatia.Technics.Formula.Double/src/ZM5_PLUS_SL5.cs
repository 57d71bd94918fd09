namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Height of the Z panel (ZM5) of the fifth column plus the shelf thickness.
    /// </summary>
    internal class ZM5_PLUS_SL5 : IDoubleFormula
    {
        /// <summary>
        /// Height of the Z panel (ZM5) of the fifth column plus the shelf thickness.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated height of the Z panel (ZM5) of the fifth column plus the shelf thickness.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            double sl5 = 0.0;
            double zm5 = 0.0;

            if(arguments.Contains("SL5"))
                sl5 = (double) arguments["SL5"];

            if(arguments.Contains("ZM5"))
                zm5 = (double) arguments["ZM5"];

            // A missing ZM5 or SL5 counts as 0, so ZM5 = 800 and SL5 = 18 give 818.
            return (zm5 + sl5);
        }
    }
}
