namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Half of diameter or width of the first column.
    /// </summary>
    internal class HALF_B1 : IDoubleFormula
    {
        /// <summary>
        /// Half of diameter or width of the first column.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated value of half of diameter or width of the first column.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            double value = 0.0;

            if(arguments.Contains("B1"))
                value = (double) arguments["B1"];

            // A missing B1 gives 0; otherwise B1 = 100 gives 50.
            return (value / 2.0);
        }
    }
}
