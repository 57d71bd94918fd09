namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Height of the Z plate (ZM1) of the first column plus the height of the Z plate of the second column.
    /// </summary>
    internal class ZM1_PLUS_ZM2 : IDoubleFormula
    {
        /// <summary>
        /// Height of the Z plate (ZM1) of the first column plus the height of the Z plate of the second column.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated height of the Z plate (ZM1) of the first column plus the height of the Z plate of the second column.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            double zm1 = 0.0;
            double zm2 = 0.0;

            if(arguments.Contains("ZM1"))
                zm1 = (double) arguments["ZM1"];

            if(arguments.Contains("ZM2"))
                zm2 = (double) arguments["ZM2"];

            // A missing ZM1 or ZM2 counts as 0, so ZM1 = 800 and ZM2 = 700 give 1500.
            return (zm1 + zm2);
        }
    }
}
