namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Height of the back panel.
    /// </summary>
    internal class ZVC : IDoubleFormula
    {
        /// <summary>
        /// Height of the back panel.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated height of the back panel.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            double value = 0.0;

            // Without a ZVC argument this returns 0.
            if(arguments.Contains("ZVC"))
            {
                value = (double) arguments["ZVC"];
            }

            return value;
        }
    }
}
