namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Height of the 13th shelf.
    /// </summary>
    internal class ZM13 : IDoubleFormula
    {
        /// <summary>
        /// Height of the 13th shelf.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated height of the 13th shelf.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            // Without a ZM13 argument this returns 0.
            double value = 0.0;

            if(arguments.Contains("ZM13"))
                value = (double) arguments["ZM13"];

            return value;
        }
    }
}
