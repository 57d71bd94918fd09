namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Height of the Z panel (ZM1) of the first column plus the height of the Z panel of the second column plus IM1 plus IM2.
    /// </summary>
    internal class ZM1_PLUS_ZM2_PLUS_IM1_PLUS_IM2 : IDoubleFormula
    {
        /// <summary>
        /// Height of the Z panel (ZM1) of the first column plus the height of the Z panel of the second column plus IM1 plus IM2.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated height of the Z panel (ZM1) of the first column plus the height of the Z panel of the second column plus IM1 plus IM2.</returns>
        public double Evaluate (ArgumentCollection arguments)
        {
            double zm1 = 0.0, zm2 = 0.0, im1 = 0.0, im2 = 0.0;

            if(arguments.Contains("ZM1"))
                zm1 = (double) arguments["ZM1"];

            if(arguments.Contains("ZM2"))
                zm2 = (double) arguments["ZM2"];

            if(arguments.Contains("IM1"))
                im1 = (double) arguments["IM1"];

            if(arguments.Contains("IM2"))
                im2 = (double) arguments["IM2"];

            // Each missing argument counts as 0, so ZM1 = 800, ZM2 = 700, IM1 = 20 and IM2 = 30
            // give 1550, and with no arguments at all the result is 0.
            return (zm1 + zm2 + im1 + im2);
        }
    }
}
