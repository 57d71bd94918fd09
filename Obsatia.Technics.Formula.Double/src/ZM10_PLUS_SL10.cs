namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Height of the 10th shelf plus the tenth shelf thickness.
    /// </summary>
    internal class ZM10_PLUS_SL10 : IDoubleFormula
    {

        /// <summary>
        /// Height of the 10th shelf plus the tenth shelf thickness.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated height of 10th shelf plus the tenth shelf thickness.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            double sl10 = 0.0;
            double zm10 = 0.0;

            if(arguments.Contains("SL10"))
                sl10 = (double) arguments["SL10"];

            if(arguments.Contains("ZM10"))
                zm10 = (double) arguments["ZM10"];

            // A missing ZM10 or SL10 counts as 0, so ZM10 = 1500 and SL10 = 18 give 1518.
            return (zm10 + sl10);
        }
    }
}
