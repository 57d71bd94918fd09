namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Height of the Z plate (ZM2) of the second column plus IM2 plus half the diameter or width of the first column.
    /// </summary>
    internal class ZM2_PLUS_IM2_PLUS_HALF_B1 : IDoubleFormula
    {
        /// <summary>
        /// Height of the Z plate (ZM2) of the second column plus IM2 plus half the diameter or width of the first column.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated height of the Z plate (ZM2) of the second column plus IM2 plus half the diameter or width of the first column.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            double zm2 = 0.0;
            double im2 = 0.0;
            double b1 = 0.0;

            if(arguments.Contains("ZM2"))
                zm2 = (double) arguments["ZM2"];

            if(arguments.Contains("IM2"))
                im2 = (double) arguments["IM2"];

            if(arguments.Contains("B1"))
                b1 = (double) arguments["B1"];

            // Only B1 is halved, so ZM2 = 800, IM2 = 20 and B1 = 100 give 870.
            return (zm2 + im2 + (b1 / 2.0));
        }
    }
}
