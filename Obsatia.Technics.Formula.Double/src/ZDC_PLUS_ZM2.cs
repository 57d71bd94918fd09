namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Height of Z plate (ZM2) of the second column plus Z height cable tray (ZDC).
    /// </summary>
    internal class ZDC_PLUS_ZM2 : IDoubleFormula
    {
        /// <summary>
        /// Height of Z plate (ZM2) of the second column plus Z height cable tray (ZDC).
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated height of Z plate (ZM2) of the second column plus Z height cable tray (ZDC).</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            double zm2 = 0.0;
            double zdc = 0.0;

            if(arguments.Contains("ZM2"))
                zm2 = (double) arguments["ZM2"];

            if(arguments.Contains("ZDC"))
                zdc = (double) arguments["ZDC"];

            // A missing ZM2 or ZDC counts as 0, so the sum falls back to whichever value is
            // present.
            return (zm2 + zdc);
        }
    }
}
