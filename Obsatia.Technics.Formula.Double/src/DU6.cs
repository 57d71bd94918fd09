using System;

namespace Obsatia.Technics.Formula.Double
{
	/// <summary>
	/// Formula for calculating <code>DU6</code>
	/// </summary>
	class DU6 : IDoubleFormula
	{
		/// <summary>
		/// Calculates the value of <code>DU6</code>
		/// </summary>
		/// <param name="arguments"></param>
		/// <returns></returns>
		public double Evaluate(ArgumentCollection arguments)
		{
			// A positive DOVR is returned as is. Zero or negative falls through.
			double du6 = 0;
			if (arguments.Contains("DOVR"))
				du6 = (double)arguments["DOVR"];

			if (du6 > 0)
				return du6;

			double d6 = 0;
			// DU6 wins over D6, and D6 is scaled by 1.2, so D6 = 100 plus AD = 10 gives 140.
			if (arguments.Contains("DU6"))
				d6 = (double)arguments["DU6"];
			else if (arguments.Contains("D6"))
			{
				d6 = (double)arguments["D6"];
				d6 = d6 * 1.2;
			}

			double ad = 0;
			if (arguments.Contains("AD"))
				ad = (double)arguments["AD"];

			return d6 + (2 * ad);
		}
	}
}
