namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Height of the Z panel (ZM4) of the fourth column plus the shelf thickness.
    /// </summary>
    internal class ZM4_PLUS_SL4 : IDoubleFormula
    {
        /// <summary>
        /// Height of the Z panel (ZM4) of the fourth column plus the shelf thickness.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated height of the Z panel (ZM4) of the fourth column plus the shelf thickness.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            double sl4 = 0.0;
            double zm4 = 0.0;

            if(arguments.Contains("SL4"))
                sl4 = (double) arguments["SL4"];

            if(arguments.Contains("ZM4"))
                zm4 = (double) arguments["ZM4"];

            // A missing ZM4 or SL4 counts as 0, so ZM4 = 800 and SL4 = 18 give 818.
            return (zm4 + sl4);
        }
    }
}
