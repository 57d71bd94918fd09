using System;

namespace Obsatia.Technics.Formula.Double
{
	/// <summary>
	/// Formula for calculating <code>DW2</code>
	/// </summary>
	class DW2 : IDoubleFormula
	{
		/// <summary>
		/// Calculates the value of <code>DW2</code>
		/// </summary>
		/// <param name="arguments"></param>
		/// <returns></returns>
		public double Evaluate(ArgumentCollection arguments)
		{
			double dw2 = 0;
			// An explicit DW2 wins. Otherwise D2 times 1.2 is used, and with neither the result is
			// 0.
			if (arguments.Contains("DW2"))
			{
				dw2 = (double)arguments["DW2"];
			}
			else if (arguments.Contains("D2"))
			{
				dw2 = (double)arguments["D2"];
				dw2 = dw2 * 1.2;
			}

			return dw2;
		}
	}
}
