namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Height of Z plate of the second column (ZM2) minus depth of the cable channel.
    /// </summary>
    internal class ZM2_MIN_BISTR : IDoubleFormula
    {
        /// <summary>
        /// Height of Z plate of the second column (ZM2) minus depth of the cable channel.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated height of the Z plate of the second column (ZM2) minus depth of the cable channel.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            double zm2 = 0.0;
            double bistr = 0.0;
            double val = 0.0;

            if(arguments.Contains("ZM2"))
                zm2 = (double) arguments["ZM2"];

            if(arguments.Contains("BISTR"))
                bistr = (double) arguments["BISTR"];

            // A missing argument counts as 0; the result is not clamped, so it can go negative.
            val = zm2 - bistr;

            return val;
        }
    }
}
