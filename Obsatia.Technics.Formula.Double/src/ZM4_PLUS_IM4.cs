namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Height of the Z panel (ZM4) of the fourth column plus IM4.
    /// </summary>
    internal class ZM4_PLUS_IM4 : IDoubleFormula
    {
        /// <summary>
        /// Height of the Z panel (ZM4) of the fourth column plus IM4.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated height of the Z panel (ZM4) of the fourth column plus IM4.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            double zm4 = 0.0;
            double im4 = 0.0;

            if(arguments.Contains("ZM4"))
                zm4 = (double) arguments["ZM4"];

            if(arguments.Contains("IM4"))
                im4 = (double) arguments["IM4"];

            // A missing ZM4 or IM4 counts as 0, so ZM4 = 800 and IM4 = 20 give 820.
            return (zm4 + im4);
        }
    }
}
