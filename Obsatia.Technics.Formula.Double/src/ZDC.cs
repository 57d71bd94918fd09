namespace Obsatia.Technics.Formula.Double
{
	/// <summary>
    /// Height of the cable tray.
    /// </summary>
    public class ZDC : IDoubleFormula
	{
        /// <summary>
        /// Height of the cable tray.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated height of the cable tray.</returns>
		public double Evaluate(ArgumentCollection arguments)
		{
            // Without a ZDC argument this returns 0.
            double value = 0.0;

            if(arguments.Contains("ZDC"))
            {
                value = (double) arguments["ZDC"];
            }

            return value;
		}
	}
}
