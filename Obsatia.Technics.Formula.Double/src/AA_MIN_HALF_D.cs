/*
 * Returns AA minus half of D. A missing or zero D counts as 10, and a missing or zero AA counts as
 * 10 plus half of D, so without AA the result is 10. For example, D = 20 and AA = 30 give 20.
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.Double
{
    class AA_MIN_HALF_D : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double D = 0;
            double AA = 0;

            if (arguments.Contains("D")) D = arguments["D"];
            if (D == 0)
            {
                D = 10.0;
            }
            if (arguments.Contains("AA")) AA = arguments["AA"];
            if (AA == 0)
            {
                AA = 10.0 + D / 2;
            }
            return AA - D / 2;
        }

    }

}
