using System;

namespace Obsatia.Technics.Formula.Double
{
	/// <summary>
	/// Formula for calculating <code>DW3</code>
	/// </summary>
	class DW3 : IDoubleFormula
	{
		/// <summary>
		/// Calculates the value of <code>DW3</code>
		/// </summary>
		/// <param name="arguments"></param>
		/// <returns></returns>
		public double Evaluate(ArgumentCollection arguments)
		{
			double dw3 = 0;
			// An explicit DW3 wins. Otherwise D3 times 1.2 is used, and with neither the result is
			// 0.
			if (arguments.Contains("DW3"))
			{
				dw3 = (double)arguments["DW3"];
			}
			else if (arguments.Contains("D3"))
			{
				dw3 = (double)arguments["D3"];
				dw3 = dw3 * 1.2;
			}

			return dw3;
		}
	}
}
