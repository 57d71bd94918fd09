namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Height of the 14th shelf plus the fourteenth shelf thickness.
    /// </summary>
    internal class ZM14_PLUS_SL14 : IDoubleFormula
    {
        /// <summary>
        /// Height of the 14th shelf plus the fourteenth shelf thickness.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated height of 14th shelf plus the fourteenth shelf thickness.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            double sl14 = 0.0;
            double zm14 = 0.0;

            if(arguments.Contains("SL14"))
                sl14 = (double) arguments["SL14"];

            if(arguments.Contains("ZM14"))
                zm14 = (double) arguments["ZM14"];

            // A missing ZM14 or SL14 counts as 0, so ZM14 = 1500 and SL14 = 18 give 1518.
            return (zm14 + sl14);
        }
    }
}
