using System;

namespace Obsatia.Technics.Formula.Double
{
	/// <summary>
	/// Formula for calculation AMTK + ZM1
	/// </summary>
	public class AMTKPLUSZM1 : IDoubleFormula
	{
		/// <summary>
		/// Calculates the value of <code>AMTK + ZM1</code>
		/// </summary>
		/// <param name="arguments"></param>
		/// <returns></returns>
		public double Evaluate(ArgumentCollection arguments)
		{
            // A missing AMTK or ZM1 counts as 0, so the sum never fails on absent arguments.
            double result = 0;
            if (arguments.Contains("AMTK"))
                result = (double)arguments["AMTK"];

            double zm1 = 0;
            if (arguments.Contains("ZM1"))
                zm1 = (double)arguments["ZM1"];

            return result + zm1;
		}
	}
}
