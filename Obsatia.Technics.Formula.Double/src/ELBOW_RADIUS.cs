/*
 * Gives an elbow bend radius from ZM1 minus WD1 and ZM2 minus WD2, the angle HK (default 90) and
 * half of AD, with D1 or B1 as a fallback.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
	/// <summary>
	/// Formula for calculating the bendradius for Elbow
	/// </summary>
	public class ELBOW_RADIUS : IDoubleFormula
	{
		public double Evaluate(ArgumentCollection arguments)
		{
            double result = 0;
            if (arguments.Contains("R"))
                result = (double)arguments["R"];

            double wd1 = (arguments.Contains("WD1")) ? (double)arguments["WD1"] : 0;
            double zm1 = (arguments.Contains("ZM1")) ? (double)arguments["ZM1"] - wd1 : 0;
            double wd2 = (arguments.Contains("WD2")) ? (double)arguments["WD2"] : 0;
            double zm2 = (arguments.Contains("ZM2")) ? (double)arguments["ZM2"] - wd2 : 0;
            double d1 = (arguments.Contains("D1")) ? (double)arguments["D1"] : (arguments.Contains("B1")) ? (double)arguments["B1"] : 0;

            double angle = (arguments.Contains("HK")) ? (double)arguments["HK"] : 90;
            double flat = (arguments.Contains("AD")) ? (double)arguments["AD"] * 0.5: 0;
            
            // A leg that is absent or equals its WD value is zero, so the shorter leg is taken
            // unless it is zero, then the longer one.
            double shortest = Math.Min(zm1, zm2);
            if (shortest.Equals(0))
                shortest = Math.Max(zm1, zm2);
            zm1 = shortest;

            if (angle < 90)
            {
                double radians = angle * Math.PI / 180;
                // Below 90 degrees the leg plus flat is divided by tan(HK/2), e.g. leg 40 at HK 60
                // gives 40 / tan 30° ≈ 69.28.
                result = (zm1 + flat) / Math.Tan(radians * 0.5);
            }
            else
                result = zm1 + flat;

            // D1, or B1, plus flat is used only when the legs give zero.
            if (result.Equals(0) && d1 > 0)
                result = d1 + flat;

			return Math.Round(result, 2);
		}
	}
}
