namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Height of the 14th shelf.
    /// </summary>
    internal class ZM14 : IDoubleFormula
    {
        /// <summary>
        /// Height of the 14th shelf.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated height of the 14th shelf.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            // Without a ZM14 argument this returns 0.
            double value = 0.0;

            if(arguments.Contains("ZM14"))
                value = (double) arguments["ZM14"];

            return value;
        }
    }
}
