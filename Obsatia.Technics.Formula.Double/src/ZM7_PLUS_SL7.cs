namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Height of the Z panel (ZM7) of the seventh column plus the shelf thickness.
    /// </summary>
    internal class ZM7_PLUS_SL7 : IDoubleFormula
    {
        /// <summary>
        /// Height of the Z panel (ZM7) of the seventh column plus the shelf thickness.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated height of the Z panel (ZM7) of the seventh column plus the shelf thickness.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            double sl7 = 0.0;
            double zm7 = 0.0;

            if(arguments.Contains("SL7"))
                sl7 = (double) arguments["SL7"];

            if(arguments.Contains("ZM7"))
                zm7 = (double) arguments["ZM7"];

            // A missing ZM7 or SL7 counts as 0, so ZM7 = 800 and SL7 = 18 give 818, and with
            // neither argument the result is 0.
            return (zm7 + sl7);
        }
    }
}
