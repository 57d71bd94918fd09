namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Height of the 10th shelf.
    /// </summary>
    internal class ZM10 : IDoubleFormula
    {
        /// <summary>
        /// Height of the 10th shelf.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated height of the 10th shelf.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            // Without a ZM10 argument this returns 0.
            double value = 0.0;

            if(arguments.Contains("ZM10"))
                value = (double) arguments["ZM10"];

            return value;
        }
    }
}
