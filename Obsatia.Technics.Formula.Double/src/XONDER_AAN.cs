using System;

namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Distance to the middle (length of the booth). Positive to the side of the backwall of the booth, negative to the side of the open front.
    /// </summary>
    internal class XONDER_AAN : IDoubleFormula
    {
        /// <summary>
        /// Distance to the middle (length of the booth). Positive to the side of the backwall of the booth, negative to the side of the open front.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated distance to the middle (length of the booth). Positive to the side of the backwall of the booth, negative to the side of the open front.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            double side = 0.0;

            if(arguments.Contains("SIDE"))
                side = (double) arguments["SIDE"];

            double halfh = 0.0;

            if(arguments.Contains("HOHAR"))
                halfh = (double) arguments["HOHAR"];

            // A SIDE of exactly zero selects the centred branch; any other SIDE scales the offset,
            // so SIDE = 1, L = 2000, ZTR = 25 and HOHAR = 40 give 935.
            if(side != 0.0)
            {
                double length = 0.0;

                if(arguments.Contains("L"))
                    length = (double) arguments["L"];
                
                double ztr = 0.0;

                if(arguments.Contains("ZTR"))
                    ztr = (double) arguments["ZTR"];
                
                return (side * ((length / 2.0) - ztr - halfh));
            }
            else
            {
                // With SIDE zero the result is minus half of HOHAR, so HOHAR = 40 gives -20, the
                // mirror of the other formula's +20.
                return (-halfh / 2.0);
            }
        }
    }
}
