namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Height of the 6th shelf.
    /// </summary>
    internal class ZM6 : IDoubleFormula
    {
        /// <summary>
        /// Height of the 6th shelf.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated height of the 6th shelf.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            double value = 0.0;

            // Without a ZM6 argument this returns 0.
            if(arguments.Contains("ZM6"))
                value = (double) arguments["ZM6"];

            return value;
        }
    }
}
