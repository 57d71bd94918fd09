/*
 * Subtracts ZTR from RAD_L, with RAD_L defaulting to 500 and ZTR to 25. A ZTR of zero or less is
 * also replaced by 25, so no arguments give 475.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class RAD_L_MIN_ZTR : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double rad_l = 500;

            if (arguments.Contains("RAD_L"))
                rad_l = (double)arguments["RAD_L"];

            double ztr = 25;

            if (arguments.Contains("ZTR") && (double)arguments["ZTR"] > 0)
                ztr = (double)arguments["ZTR"];

            return rad_l - ztr;
        }
    }
}
