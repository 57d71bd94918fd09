namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Height of the Z panel (ZM1) of the first column plus IM1.
    /// </summary>
    internal class ZM1_PLUS_IM1 : IDoubleFormula
    {
        /// <summary>
        /// Height of the Z panel (ZM1) of the first column plus IM1.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated height of the Z panel (ZM1) of the first column plus IM1.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            double zm1 = 0.0;
            double im1 = 0.0;

            if(arguments.Contains("ZM1"))
                zm1 = (double) arguments["ZM1"];

            if(arguments.Contains("IM1"))
                im1 = (double) arguments["IM1"];

            // A missing ZM1 or IM1 counts as 0, so ZM1 = 800 and IM1 = 20 give 820.
            return (zm1 + im1);
        }
    }
}
