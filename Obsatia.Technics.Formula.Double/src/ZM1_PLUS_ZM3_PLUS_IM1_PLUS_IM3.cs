namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Height of the Z panel (ZM1) of the first column plus the height of the Z panel of the third column plus IM1 plus IM3.
    /// </summary>
    internal class ZM1_PLUS_ZM3_PLUS_IM1_PLUS_IM3 : IDoubleFormula
    {
        /// <summary>
        /// Height of the Z panel (ZM1) of the first column plus the height of the Z panel of the third column plus IM1 plus IM3.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated height of the Z panel (ZM1) of the first column plus the height of the Z panel of the third column plus IM1 plus IM3.</returns>
        public double Evaluate (ArgumentCollection arguments)
        {
            double zm1 = 0.0, zm3 = 0.0, im1 = 0.0, im3 = 0.0;

            if(arguments.Contains("ZM1"))
                zm1 = (double) arguments["ZM1"];

            if(arguments.Contains("ZM3"))
                zm3 = (double) arguments["ZM3"];

            if(arguments.Contains("IM1"))
                im1 = (double) arguments["IM1"];

            if(arguments.Contains("IM3"))
                im3 = (double) arguments["IM3"];

            // Each missing argument counts as 0, so ZM1 = 800, ZM3 = 700, IM1 = 20 and IM3 = 30
            // give 1550, and with no arguments at all the result is 0.
            return (zm1 + zm3 + im1 + im3);
        }
    }
}
