namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Formula is used to calculate half of diameter or width of the first column plus 200 for the asked value of Z1.
    /// </summary>
    internal class HALFB1PLUS200_B1 : IDoubleFormula
    {
        /// <summary>
        /// Formula is used to calculate half of diameter or width of the first column plus 200 for the asked value of Z1.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated asked value of Z1.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            double b1 = 0.0;

            if(arguments.Contains("B1"))
                b1 = (double) arguments["B1"];

            // A missing B1 gives 200; B1 = 100 gives 250.
            return 0.5 * b1 + 200.0;
        }
    }
}
