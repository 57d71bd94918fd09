namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Height of the Z panel (ZM8) of the eigth column plus the shelf thickness.
    /// </summary>
    internal class ZM8_PLUS_SL8 : IDoubleFormula
    {
        /// <summary>
        /// Height of the Z panel (ZM8) of the eigth column plus the shelf thickness.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated height of the Z panel (ZM8) of the eigth column plus the shelf thickness.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            double sl8 = 0.0;
            double zm8 = 0.0;

            if(arguments.Contains("SL8"))
                sl8 = (double) arguments["SL8"];

            if(arguments.Contains("ZM8"))
                zm8 = (double) arguments["ZM8"];

            // A missing ZM8 or SL8 counts as 0, so ZM8 = 800 and SL8 = 18 give 818.
            return (zm8 + sl8);
        }
    }
}
