namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Height of the 12th shelf plus the twelfth shelf thickness.
    /// </summary>
    internal class ZM12_PLUS_SL12 : IDoubleFormula
    {
        /// <summary>
        /// Height of the 12th shelf plus the twelfth shelf thickness.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated height of 12th shelf plus the twelfth shelf thickness.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            double sl12 = 0.0;
            double zm12 = 0.0;

            if(arguments.Contains("SL12"))
                sl12 = (double) arguments["SL12"];

            if(arguments.Contains("ZM12"))
                zm12 = (double) arguments["ZM12"];

            // A missing ZM12 or SL12 counts as 0, so ZM12 = 1500 and SL12 = 18 give 1518.
            return (zm12 + sl12);
        }
    }
}
