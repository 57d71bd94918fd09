using System;

namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Height of the Z plate (ZM2) of the second column times the cosine of the angle between the floor and the stairs of the stairwell.
    /// </summary>
    internal class ZM2_COS_DHK : IDoubleFormula
    {
        /// <summary>
        /// Height of the Z plate of the second column times the cosine of the angle between the floor and the stairs of the stairwell.
        /// </summary>
        public double Evaluate(ArgumentCollection arguments)
        {
            double zm2 = 0.0;

            if(arguments.Contains("ZM2"))
                zm2 = (double) arguments["ZM2"];

            // The default of 180 degrees makes the angle below 0 radians, so without HK the result
            // is ZM2 itself.
            double hk = 180.0;

            if(arguments.Contains("HK"))
                hk = (double) arguments["HK"];

            // The angle simplifies to pi minus HK in radians, so HK = 120 gives cos 60 degrees and
            // ZM2 = 1000 gives 500.
            double angle = ((Math.PI / 2.0) - (((hk * System.Math.PI) / 180.0) - (Math.PI / 2.0)));

            return (zm2 * Math.Cos(angle));
        }
    }
}
