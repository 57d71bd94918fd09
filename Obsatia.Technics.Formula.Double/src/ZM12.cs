namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Height of the 12th shelf.
    /// </summary>
    internal class ZM12 : IDoubleFormula
    {
        /// <summary>
        /// Height of the 12th shelf.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated height of the 12th shelf.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            // Without a ZM12 argument this returns 0.
            double value = 0.0;

            if(arguments.Contains("ZM12"))
                value = (double) arguments["ZM12"];

            return value;
        }
    }
}
