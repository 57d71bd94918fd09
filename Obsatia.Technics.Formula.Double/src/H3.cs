using System;

namespace Obsatia.Technics.Formula.Double
{
	/// <summary>
	/// Formula for calculating <code>H3</code>
	/// </summary>
	class H3 : IDoubleFormula
	{
		/// <summary>
		/// Calculates the value of <code>H3</code>
		/// </summary>
		/// <param name="arguments"></param>
		/// <returns></returns>
		public double Evaluate(ArgumentCollection arguments)
		{
            double result = 0;
            // Passes H3 straight through and returns 0 when it is absent.
            if (arguments.Contains("H3"))
                result = (double)arguments["H3"];

			return result;
		}
	}
}
