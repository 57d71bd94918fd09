using System;

namespace Obsatia.Technics.Formula.Double
{
	/// <summary>
	/// Formula for calculating <code>DU5</code>
	/// </summary>
	class DU5 : IDoubleFormula
	{
		/// <summary>
		/// Calculates the value of <code>DU5</code>
		/// </summary>
		/// <param name="arguments"></param>
		/// <returns></returns>
		public double Evaluate(ArgumentCollection arguments)
		{
			double du5 = 0;
			if (arguments.Contains("DOVR"))
				du5 = (double)arguments["DOVR"];

			// A positive DOVR overrides everything else. Zero or negative falls through to the
			// calculation below.
			if (du5 > 0)
				return du5;

			double d5 = 0;
			// An explicit DU5 wins over D5, and D5 is enlarged by 1.2 (D5 = 100 gives 120).
			if (arguments.Contains("DU5"))
				d5 = (double)arguments["DU5"];
			else if (arguments.Contains("D5"))
			{
				d5 = (double)arguments["D5"];
				d5 = d5 * 1.2;
			}

			double ad = 0;
			if (arguments.Contains("AD"))
				ad = (double)arguments["AD"];

			return d5 + (2 * ad);
		}
	}
}
