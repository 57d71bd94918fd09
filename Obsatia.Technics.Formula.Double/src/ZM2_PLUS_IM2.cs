namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Height of the Z plate (ZM2) of the second column plus IM2.
    /// </summary>
    internal class ZM2_PLUS_IM2 : IDoubleFormula
    {
        /// <summary>
        /// Height of the Z plate (ZM2) of the second column plus IM2.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated height of the Z plate (ZM2) of the second column plus IM2.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            double zm2 = 0.0;
            double im2 = 0.0;

            if(arguments.Contains("ZM2"))
                zm2 = (double) arguments["ZM2"];

            if(arguments.Contains("IM2"))
                im2 = (double) arguments["IM2"];

            // A missing ZM2 or IM2 counts as 0, so ZM2 = 800 and IM2 = 20 give 820.
            return (zm2 + im2);
        }
    }
}
