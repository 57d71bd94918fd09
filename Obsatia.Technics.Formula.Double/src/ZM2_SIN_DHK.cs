using System;
namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Height of the Z plate (ZM2) of the second column times the sinus of the angle between the stairway floor and the stairs.
    /// </summary>
    internal class ZM2_SIN_DHK : IDoubleFormula
    {
        /// <summary>
        /// Calculation: <code>ZM2 * SIN DHK</code>
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated height of the Z plate (ZM2) of the second column times the sinus of the angle between the stairway floor and the stairs.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            double zm2 = 0.0;

            if(arguments.Contains("ZM2"))
                zm2 = (double) arguments["ZM2"];

            // The default of 180 degrees makes the angle below 0, so without HK the result is 0.
            double hk = 180.0;

            if(arguments.Contains("HK"))
                hk = (double) arguments["HK"];

            // The angle simplifies to pi minus HK in radians, whose sine equals sin HK; HK = 30
            // and ZM2 = 1000 give 500.
            double angle = ((Math.PI / 2.0) - (((hk * System.Math.PI) / 180.0) - (Math.PI / 2.0)));

            return (zm2 * Math.Sin(angle));
        }
    }
}
