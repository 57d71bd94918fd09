/*
 * Splits the AS text at x or X; with no separator it returns 1, otherwise it parses the first part
 * after dropping v or V and trimming. "V12x3" gives 12; a failed parse or a missing AS gives 0.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
	public class AS1 : IDoubleFormula
	{
		# region IFormula Members

		public double Evaluate(ArgumentCollection arguments)
		{
			double aanvoerSnelheid = 0;
			string aandvoerSnelheidString = "";

			if (arguments.Contains("AS"))
			{
				aandvoerSnelheidString = (string)arguments["AS"];
				char[] trimChars = new char[] { 'x', 'X' };
				string[] meters = aandvoerSnelheidString.Split(trimChars);

				if (meters.Length == 1)
				{
					aanvoerSnelheid = 1;
				}
				else
				{
					if (!double.TryParse(meters[0].ToUpper().Replace("V", "").Trim(), out aanvoerSnelheid)) aanvoerSnelheid = 0;
				}
			}

			return aanvoerSnelheid;
		}

		#endregion
	}
}
