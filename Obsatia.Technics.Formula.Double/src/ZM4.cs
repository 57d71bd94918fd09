namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Height of the 4th shelf.
    /// </summary>
    internal class ZM4 : IDoubleFormula
    {
        /// <summary>
        /// Height of the 4th shelf.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated height of the 4th shelf.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            double value = 0.0;

            // Without a ZM4 argument this returns 0.
            if(arguments.Contains("ZM4"))
                value = (double) arguments["ZM4"];

            return value;
        }
    }
}
