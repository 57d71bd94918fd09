namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Height of the 5th shelf.
    /// </summary>
    internal class ZM5 : IDoubleFormula
    {
        /// <summary>
        /// Height of the 5th shelf.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated height of the 5th shelf.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            double value = 0.0;

            // Without a ZM5 argument this returns 0.
            if(arguments.Contains("ZM5"))
                value = (double) arguments["ZM5"];

            return value;
        }
    }
}
