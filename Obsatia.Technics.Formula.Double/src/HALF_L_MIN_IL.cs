using System;

namespace Obsatia.Technics.Formula.Double
{
    /// <summary>
    /// Half of l minus IL.
    /// </summary>
    internal class HALF_L_MIN_IL : IDoubleFormula
    {
        /// <summary>
        /// Calculation: <code>0.5 * L - IL1</code>, or <code>MAX(T1 - IL1, 0)</code> when that is negative.
        /// </summary>
        /// <param name="arguments">Collection of arguments used in this formula.</param>
        /// <returns>Calculated value of half of l minus IL.</returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            double halflmin = 0.0;
            double length = 0.0;
            double il1 = 0.0;

            if(arguments.Contains("L"))
                length = (double) arguments["L"];

            if(arguments.Contains("IL1"))
                il1 = (double) arguments["IL1"];

            // For example, L = 2000 and IL1 = 300 give 700.
            halflmin = 0.5 * length - il1;

            // A negative result switches to T1 - IL1 clamped at 0, so L = 400, IL1 = 300 and T1 =
            // 350 give 50, and with no T1 the result is 0.
            if(halflmin < 0.0)
            {
                double t1 = 0.0;

                if(arguments.Contains("T1"))
                    t1 = (double) arguments["T1"];

                halflmin = Math.Max(t1 - il1, 0.0);
            }

            return halflmin;
        }
    }
}
