/*
 * Returns 15 percent of the argument BDL, so 200 gives 30 and a missing BDL gives 0.
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.Double
{
    class BDL_X_015 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double BDL = 0.0;

            if (arguments.Contains("BDL")) BDL = arguments["BDL"];
            return BDL * 0.15;
        }

    }



}
