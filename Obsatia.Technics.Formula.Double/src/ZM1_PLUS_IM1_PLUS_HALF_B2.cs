namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Height of the Z panel (ZM1) of the first column plus IM1 plus half the diameter or thickness of the second column.
    /// </summary>
    internal class ZM1_PLUS_IM1_PLUS_HALF_B2 : IDoubleFormula
    {
        /// <summary>
        /// Height of the Z panel (ZM1) of the first column plus IM1 plus half the diameter or thickness of the second column.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated height of the Z panel (ZM1) of the first column plus IM1 plus half the diameter or thickness of the second column.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            double zm1 = 0.0;
            double im1 = 0.0;
            double b2 = 0.0;

            if(arguments.Contains("ZM1"))
                zm1 = (double) arguments["ZM1"];

            if(arguments.Contains("IM1"))
                im1 = (double) arguments["IM1"];

            if(arguments.Contains("B2"))
                b2 = (double) arguments["B2"];

            // Only B2 is halved, so ZM1 = 800, IM1 = 20 and B2 = 100 give 870; each missing
            // argument counts as 0.
            return (zm1 + im1 + (b2 / 2.0));
        }
    }
}
