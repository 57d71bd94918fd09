namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Height of the third shelf.
    /// </summary>
    internal class ZM3 : IDoubleFormula
    {
        /// <summary>
        /// Height of the third shelf.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated height of the third shelf.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            double value = 0.0;

            // Without a ZM3 argument this returns 0.
            if(arguments.Contains("ZM3"))
                value = (double) arguments["ZM3"];

            return value;
        }
    }
}
