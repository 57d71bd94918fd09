namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Z height (ZM2) of the second column minus 50 mm.
    /// </summary>
    internal class ZM2_MIN_50 : IDoubleFormula
    {
        /// <summary>
        /// Z height (ZM2) of the second column minus 50 mm.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated z height of the second column minus 50 mm.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            double zm2 = 0.0;
            double val = 0.0;

            if(arguments.Contains("ZM2"))
                zm2 = (double) arguments["ZM2"];

            // The result may go negative; without ZM2 it is -50.
            val = zm2 - 50.0;

            return val;
        }
    }
}
