namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Height of the Z panel (ZM1) of the first column plus the shelf thickness when H of ZM2 is removed below bigger cable diameter.
    /// </summary>
    internal class ZM1_PLUS_SL1_D1BIG : IDoubleFormula
    {
        /// <summary>
        /// Height of the Z panel (ZM1) of the first column plus the shelf thickness when H of ZM2 is removed below bigger cable diameter.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated height of the Z panel (ZM1) of the first column plus the shelf thickness when H of ZM2 is removed below bigger cable diameter.</returns>
        public double Evaluate (ArgumentCollection arguments)
        {
            double sl1 = 0.0, zm1 = 0.0;

            if (arguments.Contains("SL1"))
                sl1 = (double)arguments["SL1"];

            if(arguments.Contains("ZM1"))
                zm1 = (double) arguments["ZM1"];

            // The switch needs both ZM2 and SL2 present, so it never reads a missing key below.
            if (arguments.Contains("ZM2") && arguments.Contains("SL2"))
            {
                double d1 = 0.0;

                if(arguments.Contains("D1"))
                {
                    d1 = (double)arguments["D1"];
                }

                double d2 = 0.0;

                // Without D2 the switch never happens; a missing D1 counts as 0, so any positive
                // D2 switches.
                if(arguments.Contains("D2"))
                {
                    d2 = (double) arguments["D2"];

                    // Only a strictly larger D2 uses the second column's ZM2 + SL2 in place of ZM1
                    // + SL1; equal diameters keep the first column's values.
                    if(d2 > d1)
                    {
                        zm1 = (double) arguments["ZM2"];
                        sl1 = (double) arguments["SL2"];
                    }
                }
            }

            return (zm1 + sl1);
        }
    }
}
