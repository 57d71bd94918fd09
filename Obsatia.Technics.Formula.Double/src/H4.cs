using System;

namespace Obsatia.Technics.Formula.Double
{
	/// <summary>
	/// Formula for calculating <code>H4</code>
	/// </summary>
	class H4 : IDoubleFormula
	{
		/// <summary>
		/// Calculates the value of <code>H4</code>
		/// </summary>
		/// <param name="arguments"></param>
		/// <returns></returns>
		public double Evaluate(ArgumentCollection arguments)
		{
            double result = 0;
            // Passes H4 straight through and returns 0 when it is absent.
            if (arguments.Contains("H4"))
                result = (double)arguments["H4"];

			return result;
		}
	}
}
