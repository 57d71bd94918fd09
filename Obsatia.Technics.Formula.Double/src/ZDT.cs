namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Height of the wardrobe.
    /// </summary>
    internal class ZDT : IDoubleFormula
    {
        /// <summary>
        /// Height of the wardrobe.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated height of the wardrobe.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            // Without a ZDT argument this returns 0.
            double value = 0.0;

            if(arguments.Contains("ZDT"))
            {
                value = (double) arguments["ZDT"];
            }

            return value;
        }
    }
}
