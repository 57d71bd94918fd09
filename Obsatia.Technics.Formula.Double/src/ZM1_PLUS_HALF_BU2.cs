namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Height of the Z panel (ZM1) of the first column plus half the width of the U-profile of the second column.
    /// </summary>
    internal class ZM1_PLUS_HALF_BU2 : IDoubleFormula
    {
        /// <summary>
        /// Height of the Z panel (ZM1) of the first column plus half the width of the U-profile of the second column.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated height of the Z panel (ZM1) of the first column plus half the width of the U-profile of the second column.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            double zm1 = 0.0;
            double bu2 = 0.0;

            if(arguments.Contains("ZM1"))
                zm1 = (double) arguments["ZM1"];

            // The width is read from the argument named DU2, not BU2, and only half of it is
            // added.
            if(arguments.Contains("DU2"))
                bu2 = (double) arguments["DU2"];

            // For example, ZM1 = 800 and DU2 = 60 give 830.
            return (zm1 + (bu2 / 2.0));
        }
    }
}
