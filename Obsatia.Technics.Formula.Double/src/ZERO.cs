namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Formula that always returns 0 (zero) when called.
    /// </summary>
    internal class ZERO : IDoubleFormula
    {
        /// <summary>
        /// Formula that always returns 0 (zero) when called.
        /// </summary>
        /// <returns>Returns always 0 (zero).</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            // The arguments are never read, so any collection, empty or not, gives 0.
            return 0.0;
        }
    }
}
