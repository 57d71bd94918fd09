namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Height of the Z panel (ZM3) of the third column plus the shelf thickness.
    /// </summary>
    internal class ZM3_PLUS_SL3 : IDoubleFormula
    {
        /// <summary>
        /// Height of the Z panel (ZM3) of the third column plus the shelf thickness.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated height of the Z panel (ZM3) of the third column plus the shelf thickness.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            double sl3 = 0.0;
            double zm3 = 0.0;

            if(arguments.Contains("SL3"))
                sl3 = (double) arguments["SL3"];

            if(arguments.Contains("ZM3"))
                zm3 = (double) arguments["ZM3"];

            // A missing ZM3 or SL3 counts as 0, so ZM3 = 800 and SL3 = 18 give 818.
            return (zm3 + sl3);
        }
    }
}
