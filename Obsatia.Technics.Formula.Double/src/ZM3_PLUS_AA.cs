namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Height of the Z panel (ZM3) of the third column plus the height to which this panel makes contact with another panel.
    /// </summary>
    internal class ZM3_PLUS_AA : IDoubleFormula
    {
        /// <summary>
        /// Height of the Z panel (ZM3) of the third column plus the height to which this panel makes contact with another panel.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated height of the Z panel (ZM3) of the third column plus the height to which this panel makes contact with another panel.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            double aa = 0.0, zm3 = 0.0;

            if(arguments.Contains("AA"))
                aa = (double) arguments["AA"];

            if(arguments.Contains("ZM3"))
                zm3 = (double) arguments["ZM3"];

            // A missing ZM3 or AA counts as 0, so ZM3 = 800 and AA = 40 give 840, and with neither
            // argument the result is 0.
            return (zm3 + aa);
        }
    }
}
