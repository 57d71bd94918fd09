/*
 * Returns DOVR times 0.25 when DOVR is positive, else (DU1 + 2 × AD) times 0.25, with DU1 taken
 * from DU1, else D1 times 1.2, else 10; D1 50 and AD 5 give 17.5.
 */
using System;
using Obsatia.Technics.Formula.Double;

namespace Obsatia.Technics.Formula.Double
{
	class DU1x025 : IDoubleFormula
	{
		public double Evaluate(ArgumentCollection arguments)
		{
			double DU1 = 10;

			// eerst DU1 of D1, beide kunnen 
			if (arguments.Contains("DU1"))
			{
				DU1 = (double)arguments["DU1"];
			}
			else if (arguments.Contains("D1"))
			{
				DU1 = (double)arguments["D1"] * 1.2;
			}

			double DOVR = 0;
			if (arguments.Contains("DOVR"))
				DOVR = (double)arguments["DOVR"];
			if (DOVR > 0)
				return DOVR * 0.25;
			else
			{
				double AD = 0;
				if (arguments.Contains("AD"))
					AD = (double)arguments["AD"];
				return (DU1 + 2 * AD) * 0.25;
			}
		}
	}
}
