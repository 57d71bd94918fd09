using System;

namespace Obsatia.Technics.Formula.Double
{
	/// <summary>
	/// Formula for calculating <code>DW6</code>
	/// </summary>
	class DW6 : IDoubleFormula
	{
		/// <summary>
		/// Calculates the value of <code>DW6</code>
		/// </summary>
		/// <param name="arguments"></param>
		/// <returns></returns>
		public double Evaluate(ArgumentCollection arguments)
		{
			double dw6 = 0;
			// An explicit DW6 wins. Otherwise D6 times 1.2 is used, and with neither the result is
			// 0.
			if (arguments.Contains("DW6"))
			{
				dw6 = (double)arguments["DW6"];
			}
			else if (arguments.Contains("D6"))
			{
				dw6 = (double)arguments["D6"];
				dw6 = dw6 * 1.2;
			}

			return dw6;
		}
	}
}
