namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Height of the 9th shelf plus the ninth shelf thickness.
    /// </summary>
    internal class ZM9_PLUS_SL9 : IDoubleFormula
    {

        /// <summary>
        /// Height of the 9th shelf plus the ninth shelf thickness.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated height of 9th shelf plus the ninth shelf thickness.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            double sl9 = 0.0;
            double zm9 = 0.0;

            if(arguments.Contains("SL9"))
                sl9 = (double) arguments["SL9"];

            if(arguments.Contains("ZM9"))
                zm9 = (double) arguments["ZM9"];

            // A missing ZM9 or SL9 counts as 0, so ZM9 = 800 and SL9 = 18 give 818.
            return (zm9 + sl9);
        }
    }
}
