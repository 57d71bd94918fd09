using System;

namespace Obsatia.Technics.Formula.Double
{
	/// <summary>
	/// Formula for calculating <code>DW5</code>
	/// </summary>
	class DW5 : IDoubleFormula
	{
		/// <summary>
		/// Calculates the value of <code>DW5</code>
		/// </summary>
		/// <param name="arguments"></param>
		/// <returns></returns>
		public double Evaluate(ArgumentCollection arguments)
		{
			double dw5 = 0;
			// An explicit DW5 wins. Otherwise D5 times 1.2 is used, and with neither the result is
			// 0.
			if (arguments.Contains("DW5"))
			{
				dw5 = (double)arguments["DW5"];
			}
			else if (arguments.Contains("D5"))
			{
				dw5 = (double)arguments["D5"];
				dw5 = dw5 * 1.2;
			}

			return dw5;
		}
	}
}
