using System;
    
namespace Obsatia.Technics.Formula.Double
{
	/// <summary>
	/// Formula is used to calculate the cosinus from the roof slope angle times Zm2 (height toiletunit).
	/// </summary>
    internal class COS_HK_ZM2 : IDoubleFormula
	{
		/// <summary>
		/// Formula is used to calculate the cosinus from the roof slope angle times Zm2 (height toiletunit).
		/// </summary>
		/// <param name="arguments">Collection of arguments used in this formula.</param>
		/// <returns>Calculated value of the cosinus from the roof slope angle times Zm2 (height toiletunit).</returns>
		public double Evaluate(ArgumentCollection arguments)
		{
			// Retireve parameter values
			double zm2 = 0.0;

			if(arguments.Contains("ZM2"))
				zm2 = (double) arguments["ZM2"];

			double hk = 0.0;

			if(arguments.Contains("HK"))
				hk = (double) arguments["HK"];

			// HK is in degrees and defaults to 0, so without HK the result is ZM2 itself.
			return Evaluate(zm2, hk);
		}

		/// <summary>
		/// Cos (HK * PI / 180) * ZM2
		/// </summary>
		/// <param name="ZM2">Zm2 argument.</param>
		/// <param name="HK">HK argument.</param>
		private double Evaluate(double ZM2, double HK)
		{
			double angle = HK * System.Math.PI / 180.0;
			// For example, HK = 60 and ZM2 = 1000 give 500.
			return System.Math.Cos(angle) * ZM2;
		}
	}
}
