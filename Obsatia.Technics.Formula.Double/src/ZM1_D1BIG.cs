/*
 * Returns the ZM1 argument, or 0.0 when it is absent, but switches to ZM2 when ZM2 and D2 are both
 * supplied and D2 exceeds D1.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    class ZM1_D1BIG : IDoubleFormula
    {

        #region IDoubleFormula Members

        public double Evaluate (ArgumentCollection arguments)
        {
            double retVal = 0.0;
            if (arguments.Contains ("ZM1"))
                retVal = (double)arguments["ZM1"];
            if (arguments.Contains ("ZM2"))
            {
                double d1 = 0.0;
                if (arguments.Contains ("D1"))
                {
                    d1 = (double)arguments["D1"];
                }
                double d2 = 0.0;
                if (arguments.Contains ("D2"))
                {
                    d2 = (double)arguments["D2"];
                    // D1 counts as 0.0 when absent, so D2 = 5 with no D1 still picks ZM2; without
                    // D2, or if D2 <= D1, the result stays ZM1.
                    if (d2 > d1)
                        retVal = (double)arguments["ZM2"];
                }
            }
            return retVal;
        }

        #endregion

    }
}
