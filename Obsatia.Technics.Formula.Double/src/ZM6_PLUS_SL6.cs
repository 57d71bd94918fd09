namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Height of the Z panel (ZM6) of the sixth column plus the shelf thickness.
    /// </summary>
    internal class ZM6_PLUS_SL6 : IDoubleFormula
    {
        /// <summary>
        /// Height of the Z panel (ZM6) of the sixth column plus the shelf thickness.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated height of the Z panel (ZM6) of the sixth column plus the shelf thickness.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            double sl6 = 0.0;
            double zm6 = 0.0;

            if(arguments.Contains("SL6"))
                sl6 = (double) arguments["SL6"];

            if(arguments.Contains("ZM6"))
                zm6 = (double) arguments["ZM6"];

            // A missing ZM6 or SL6 counts as 0, so ZM6 = 800 and SL6 = 18 give 818.
            return (zm6 + sl6);
        }
    }
}
