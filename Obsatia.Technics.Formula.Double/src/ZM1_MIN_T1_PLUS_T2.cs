/*
 * Computes ZM1 - T1 + T2 from the arguments, taking any missing one as 0.0.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    class ZM1_MIN_T1_PLUS_T2 : IDoubleFormula
    {

        #region IDoubleFormula Members

        public double Evaluate (ArgumentCollection arguments)
        {
            double r = 0.0;
            if (arguments.Contains ("ZM1"))
                r = (double)arguments["ZM1"];
            double t1 = 0.0;
            if (arguments.Contains ("T1"))
                t1 = (double)arguments["T1"];
            double t2 = 0.0;
            if (arguments.Contains ("T2"))
                t2 = (double)arguments["T2"];
            // For example, ZM1 = 10, T1 = 2 and T2 = 3 give 11.
            return r - t1 + t2;
        }

        #endregion
    }
}
