namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Thickness of the back panel or minimum default value.
    /// </summary>
    internal class ZTR : IDoubleFormula
    {
        /// <summary>
        /// Calculation: <code>If(ZTR &lt;=0, 25 VALUE ZTR)</code>
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated value of 25mm if ZTR is less or equal to zero, The value of ZTR when it is greater than zero.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            double ztr = 25;

            // A missing ZTR, or any value of zero or below, falls back to 25, so ZTR = -5 gives
            // 25.
            if(arguments.Contains("ZTR") && (double) arguments["ZTR"] > 0.0)
                ztr = (double) arguments["ZTR"];

            return ztr;
        }
    }
}
