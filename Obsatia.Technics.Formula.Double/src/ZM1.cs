namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Height of the Z panel of the first column.
    /// </summary>
    internal class ZM1 : IDoubleFormula
    {
        /// <summary>
        /// Height of the Z panel.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated height of the Z plate.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            double zm1 = 0.0;

            // Without a ZM1 argument this returns 0.
            if(arguments.Contains("ZM1"))
                zm1 = (double) arguments["ZM1"];

            return zm1;
        }
    }
}
