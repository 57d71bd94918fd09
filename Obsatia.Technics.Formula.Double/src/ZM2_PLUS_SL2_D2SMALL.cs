namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Height of the Z plate (ZM2) of the second column plus the shelf thickness when H of ZM1 is removed below smaller cable diameter.
    /// </summary>
    internal class ZM2_PLUS_SL2_D2SMALL : IDoubleFormula
    {
        /// <summary>
        /// Height of the Z plate (ZM2) of the second column plus the shelf thickness when H of ZM1 is removed below smaller cable diameter.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated height of the Z plate (ZM2) of the second column plus the shelf thickness when H of ZM1 is removed below smaller cable diameter.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            double sl2 = 0.0, zm2 = 0.0;

            if(arguments.Contains("SL2"))
                sl2 = (double) arguments["SL2"];

            if(arguments.Contains("ZM2"))
                zm2 = (double) arguments["ZM2"];

            // The switch needs both ZM1 and SL1 present, so it never reads a missing key below.
            if(arguments.Contains("ZM1") && arguments.Contains("SL1"))
            {
                double d1 = 0.0;

                if(arguments.Contains("D1"))
                {
                    d1 = (double) arguments["D1"];
                }

                double d2 = 0.0;

                if(arguments.Contains("D2"))
                {
                    d2 = (double) arguments["D2"];

                    // The condition is D2 > D1, the same as in the first column's formula, not its
                    // reverse; a strictly larger D2 uses ZM1 + SL1 in place of ZM2 + SL2.
                    if(d2 > d1)
                    {
                        zm2 = (double) arguments["ZM1"];
                        sl2 = (double) arguments["SL1"];
                    }
                }
            }

            return (zm2 + sl2);
        }
    }
}
