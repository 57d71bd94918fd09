namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Height of the 11th shelf.
    /// </summary>
    internal class ZM11 : IDoubleFormula
    {
        /// <summary>
        /// Height of the 11th shelf.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated height of the 11th shelf.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            // Without a ZM11 argument this returns 0.
            double value = 0.0;

            if(arguments.Contains("ZM11"))
                value = (double) arguments["ZM11"];

            return value;
        }
    }
}
