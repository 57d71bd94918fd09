namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Height of the Z plate (ZM2) of the second column plus the shelf thickness.
    /// </summary>
    internal class ZM2_PLUS_SL2 : IDoubleFormula
    {
        /// <summary>
        /// Height of the Z plate (ZM2) of the second column plus the shelf thickness.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated height of the Z plate (ZM2) of the second column plus the shelf thickness.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            double sl2 = 0.0;
            double zm2 = 0.0;

            if(arguments.Contains("SL2"))
                sl2 = (double) arguments["SL2"];

            if(arguments.Contains("ZM2"))
                zm2 = (double) arguments["ZM2"];

            // A missing ZM2 or SL2 counts as 0, so ZM2 = 800 and SL2 = 18 give 818.
            return (zm2 + sl2);
        }
    }
}
