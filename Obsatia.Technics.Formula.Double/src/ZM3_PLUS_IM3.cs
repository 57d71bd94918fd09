namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Height of the Z panel (ZM3) of the third column plus IM3.
    /// </summary>
    internal class ZM3_PLUS_IM3 : IDoubleFormula
    {
        /// <summary>
        /// Height of the Z panel (ZM3) of the third column plus IM3.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated height of the Z panel (ZM3) of the third column plus IM3.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            double zm3 = 0.0;
            double im3 = 0.0;

            if(arguments.Contains("ZM3"))
                zm3 = (double) arguments["ZM3"];

            if(arguments.Contains("IM3"))
                im3 = (double) arguments["IM3"];

            // A missing ZM3 or IM3 counts as 0, so ZM3 = 800 and IM3 = 20 give 820.
            return (zm3 + im3);
        }
    }
}
