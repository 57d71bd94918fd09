namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Height of the 9th shelf.
    /// </summary>
    internal class ZM9 : IDoubleFormula
    {
        /// <summary>
        /// Height of the 9th shelf.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated height of the 9th shelf.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            double value = 0.0;

            // Without a ZM9 argument this returns 0.
            if(arguments.Contains("ZM9"))
                value = (double) arguments["ZM9"];

            return value;
        }
    }
}
