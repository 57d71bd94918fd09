namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// 30% of ZM1 plus ZM2
    /// </summary>
    internal class ZM1_PLUS_ZM2_X_03 : IDoubleFormula
    {
        /// <summary>
        /// 30% of ZM1 plus ZM2.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated value of the 30% of ZM1 plus ZM2.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            double zm1 = 0.0;
            double zm2 = 0.0;
            double return_value = 0.0;
            
            if (arguments.Contains("ZM1"))
                zm1 = (double)arguments["ZM1"];

            if (arguments.Contains("ZM2"))
                zm2 = (double)arguments["ZM2"];

            // The factor applies to the sum rather than to ZM1 alone, so ZM1 = 800 and ZM2 = 200
            // give 300.
            return_value = (zm1 + zm2) * 0.3;

            return return_value;
        }
    }
}
