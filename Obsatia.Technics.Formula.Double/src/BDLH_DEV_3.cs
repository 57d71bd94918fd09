/*
 * Returns a third of the argument BDLH, so 90 gives 30 and a missing BDLH gives 0.
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.Double
{
    class BDLH_DEV_3 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double BDLH = 0.0;

            if (arguments.Contains("BDLH")) BDLH = arguments["BDLH"];
            return BDLH / 3;
        }

    }   



}
