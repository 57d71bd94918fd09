namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Height of the Z panel (ZM1) of the first column plus the height to which this panel makes contact with another panel.
    /// </summary>
    internal class ZM1_PLUS_AA : IDoubleFormula
    {
        /// <summary>
        /// Height of the Z panel (ZM1) of the first column plus the height to which this panel makes contact with another panel.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated height of the Z panel (ZM1) of the first column plus the height to which this panel makes contact with another panel.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            double aa = 0.0;
            double zm1 = 0.0;

            if(arguments.Contains("AA"))
                aa = (double) arguments["AA"];

            if(arguments.Contains("ZM1"))
                zm1 = (double) arguments["ZM1"];

            // A missing ZM1 or AA counts as 0, so ZM1 = 800 and AA = 40 give 840, and with neither
            // argument the result is 0.
            return (zm1 + aa);
        }
    }
}
