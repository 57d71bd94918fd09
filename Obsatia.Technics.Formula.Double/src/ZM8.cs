namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Height of the 8th shelf.
    /// </summary>
    internal class ZM8 : IDoubleFormula
    {
        /// <summary>
        /// Height of the 8th shelf.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated height of the 8th shelf.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            double value = 0.0;

            // Without a ZM8 argument this returns 0.
            if(arguments.Contains("ZM8"))
                value = (double) arguments["ZM8"];

            return value;
        }
    }
}
