namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Height of the 13th shelf plus the thirteenth shelf thickness.
    /// </summary>
    internal class ZM13_PLUS_SL13 : IDoubleFormula
    {
        /// <summary>
        /// Height of the 13th shelf plus the thirteenth shelf thickness.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated height of 13th shelf plus the thirteenth shelf thickness.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            double sl13 = 0.0;
            double zm13 = 0.0;

            if(arguments.Contains("SL13"))
                sl13 = (double) arguments["SL13"];

            if(arguments.Contains("ZM13"))
                zm13 = (double) arguments["ZM13"];

            // A missing ZM13 or SL13 counts as 0, so ZM13 = 1500 and SL13 = 18 give 1518.
            return (zm13 + sl13);
        }
    }
}
