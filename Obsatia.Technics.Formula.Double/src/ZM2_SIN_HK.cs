using System;

namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Height of Z plate of the second column (ZM2) and sinus of the angle between the floor and the roof.
    /// </summary>
    internal class ZM2_SIN_HK : IDoubleFormula
    {
        /// <summary>
        /// Height of Z plate of the second column (ZM2) and sinus of the angle between the floor and the roof.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated height of Z plate of the second column (ZM2) and sinus of the angle between the floor and the roof.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            double zm2 = 0.0;

            if(arguments.Contains("ZM2"))
                zm2 = (double) arguments["ZM2"];

            double hk = 0.0;

            if(arguments.Contains("HK"))
                hk = (double) arguments["HK"];

            // HK is in degrees and defaults to 0, so without HK the result is 0; HK = 30 and ZM2 =
            // 1000 give 500.
            return (zm2 * Math.Sin(hk * System.Math.PI / 180.0));
        }
    }
}
