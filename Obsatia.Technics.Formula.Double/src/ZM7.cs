namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Height of the 7th shelf.
    /// </summary>
    internal class ZM7 : IDoubleFormula
    {
        /// <summary>
        /// Height of the 7th shelf.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated height of the 7th shelf.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            double value = 0.0;

            // Without a ZM7 argument this returns 0.
            if(arguments.Contains("ZM7"))
                value = (double) arguments["ZM7"];

            return value;
        }
    }
}
