using System;

namespace Obsatia.Technics.Formula.Double
{
	/// <summary>
	/// Formula for calculating <code>DW4</code>
	/// </summary>
	class DW4 : IDoubleFormula
	{
		/// <summary>
		/// Calculates the value of <code>DW4</code>
		/// </summary>
		/// <param name="arguments"></param>
		/// <returns></returns>
		public double Evaluate(ArgumentCollection arguments)
		{
			double dw4 = 0;
			// An explicit DW4 wins. Otherwise D4 times 1.2 is used, and with neither the result is
			// 0.
			if (arguments.Contains("DW4"))
			{
				dw4 = (double)arguments["DW4"];
			}
			else if (arguments.Contains("D4"))
			{
				dw4 = (double)arguments["D4"];
				dw4 = dw4 * 1.2;
			}

			return dw4;
		}
	}
}
