using System;

namespace Obsatia.Technics.Formula.Double
{
	/// <summary>
	/// Formula is used to calculate the sinus from the roof slope angle times -ZM2 (height toiletunit).
	/// </summary>
    internal class MINSIN_HK_ZM2 : IDoubleFormula
	{
		/// <summary>
		/// Formula is used to calculate the sinus from the roof slope angle times -ZM2 (height toiletunit).
		/// </summary>
		/// <param name="arguments">Collection of arguments used in this formula.</param>
		/// <returns>Calculated value of the sinus from the roof slope angle times -ZM2 (height toiletunit).</returns>
		public double Evaluate(ArgumentCollection arguments)
		{
            // Retireve parameter values
            double zm2 = 0.0;

            if (arguments.Contains("ZM2"))
                zm2 = (double) arguments["ZM2"];

            double hk = 0.0;

            if (arguments.Contains("HK"))
                hk = (double) arguments["HK"];

			// HK is in degrees and defaults to 0, so without HK the result is 0.
			return Evaluate(zm2, hk);
		}

		/// <summary>
		/// Sin (HK * PI / 180) * -ZM2
		/// </summary>
		/// <param name="ZM2">Zm2 argument.</param>
		/// <param name="HK">HK argument.</param>
		private double Evaluate(double ZM2, double HK)
		{
			double angle = HK * System.Math.PI / 180.0;
			// The sign is flipped, so HK = 30 and ZM2 = 1000 give -500.
			return System.Math.Sin(angle) * -ZM2;
		}
	}
}
