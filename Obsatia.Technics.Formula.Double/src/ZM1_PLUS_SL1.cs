namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Height of the Z panel (ZM1) of the first column plus the shelf thickness.
    /// </summary>
    internal class ZM1_PLUS_SL1 : IDoubleFormula
    {
        /// <summary>
        /// Height of the Z panel (ZM1) of the first column plus the shelf thickness.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated height of the Z panel (ZM1) of the first column plus the shelf thickness.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            double sl1 = 0.0;
            double zm1 = 0.0;

            if(arguments.Contains("SL1"))
                sl1 = (double) arguments["SL1"];

            if(arguments.Contains("ZM1"))
                zm1 = (double) arguments["ZM1"];

            // A missing ZM1 or SL1 counts as 0, so ZM1 = 800 and SL1 = 18 give 818.
            return (zm1 + sl1);
        }
    }
}
