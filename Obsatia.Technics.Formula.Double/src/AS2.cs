/*
 * Splits the AS text at x or X and parses the second part, or the whole text when there is no
 * separator, after dropping v or V and trimming; "V12x3" gives 3, and a failed parse or a missing
 * AS gives 0.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
	public class AS2 : IDoubleFormula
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
					if (!double.TryParse(meters[0].ToUpper().Replace("V", "").Trim(), out aanvoerSnelheid)) aanvoerSnelheid = 0;
				}
				else
				{
					if (!double.TryParse(meters[1].ToUpper().Replace("V", "").Trim(), out aanvoerSnelheid)) aanvoerSnelheid = 0;
				}
			}

			return aanvoerSnelheid;
		}

		#endregion
	}
}
