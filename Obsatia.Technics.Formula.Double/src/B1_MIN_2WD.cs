/*
 * Returns B1 minus twice WD, where each missing one counts as 0; B1 = 100 with WD = 3 gives 94.
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.Double
{
    class B1_MIN_2WD : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double Result = 0;
            double WD =0;


            if (arguments.Contains("B1")) Result = arguments["B1"];
            if (arguments.Contains("WD")) WD = arguments["WD"];
            return Result - 2 * WD;
        }

    }

}
