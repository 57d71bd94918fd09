using System;

namespace Obsatia.Technics.Formula.Double
{
	/// <summary>
	/// Formula for calculating <code>DW1</code>
	/// </summary>
	class DW1 : IDoubleFormula
	{
		/// <summary>
		/// Calculates the value of <code>DW1</code>
		/// </summary>
		/// <param name="arguments"></param>
		/// <returns></returns>
		public double Evaluate(ArgumentCollection arguments)
		{
			double dw1 = 0;
			// An explicit DW1 wins. Otherwise D1 times 1.2 is used, and with neither the result is
			// 0.
			if (arguments.Contains("DW1"))
			{
				dw1 = (double)arguments["DW1"];
			}
			else if (arguments.Contains("D1"))
			{
				dw1 = (double)arguments["D1"];
				dw1 = dw1 * 1.2;
			}

			return dw1;
		}
	}
}
