using System;
namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Height of the Z plate (ZM1) of the first column minus height of the Z plate of the second column with the cosine of the angle between the floor and the stairs of the stairwell minus problem block.
    /// </summary>
    internal class ZM2_COS_HK_MIN_ZM1_MIN_E : IDoubleFormula
    {
        /// <summary>
        /// Calculation: <code>(ZM2 * COS HK) - (ZM1 + E)</code>
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated height of the Z plate of the first column minus height of the Z plate of the second column with the cosine of the angle between the floor and the stairs of the stairwell minus problem block.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            double zm2 = 0.0;

            if(arguments.Contains("ZM2"))
                zm2 = (double) arguments["ZM2"];

            double hk = 0.0;

            if(arguments.Contains("HK"))
                hk = (double) arguments["HK"];

            double zm1 = 0.0;

            if(arguments.Contains("ZM1"))
                zm1 = (double) arguments["ZM1"];

            double e = 0.0;

            if(arguments.Contains("E"))
                e = (double) arguments["E"];

            // HK is in degrees and defaults to 0, so without HK this is ZM2 - ZM1 - E; with HK =
            // 60, ZM2 = 1000, ZM1 = 300 and E = 50 it is 150.
            return ((zm2 * Math.Cos(hk * System.Math.PI / 180.0)) - (zm1 + e));
        }
    }
}
