/*
 * Returns a twentieth of the H argument, or 0 when H is missing; for example H = 300 gives 15.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    public class TWINTIGSTE_H : IDoubleFormula
    {
        # region IDoubleFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double h = 0;
            if (arguments.Contains("H"))
            {
                h = (double)arguments["H"];
            }
            return h / 20;
        }

        #endregion
    }
}
