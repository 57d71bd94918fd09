namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Height of the 11th shelf plus the eleventh shelf thickness.
    /// </summary>
    internal class ZM11_PLUS_SL11 : IDoubleFormula
    {

        /// <summary>
        /// Height of the 11th shelf plus the eleventh shelf thickness.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated height of 11st shelf plus the eleventh shelf thickness.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            double sl11 = 0.0;
            double zm11 = 0.0;

            if(arguments.Contains("SL11"))
                sl11 = (double) arguments["SL11"];

            if(arguments.Contains("ZM11"))
                zm11 = (double) arguments["ZM11"];

            // A missing ZM11 or SL11 counts as 0, so ZM11 = 1500 and SL11 = 18 give 1518.
            return (zm11 + sl11);
        }
    }
}
