/*
 * Returns the sum of the arguments B1, ZM2 and IM2, where each missing one counts as 0. For
 * example, B1 = 200, ZM2 = 10 and IM2 = 5 give 215.
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.Double
{
    class B1_PLUS_ZM2_PLUS_IM2 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double B1 = 0;
            double ZM2 = 0;
            double IM2 = 0;


            if (arguments.Contains("B1")) B1 = arguments["B1"];
            if (arguments.Contains("ZM2")) ZM2 = arguments["ZM2"];
            if (arguments.Contains("IM2")) IM2 = arguments["IM2"];
            return B1 + ZM2 + IM2;
        }

    }
}
