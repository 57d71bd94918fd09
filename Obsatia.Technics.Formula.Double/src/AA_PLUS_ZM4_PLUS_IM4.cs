/*
 * Returns the sum of the arguments AA, ZM4 and IM4, where each missing one counts as 0. For
 * example, AA = 100, ZM4 = 5 and IM4 = 3 give 108.
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.Double
{
    class AA_PLUS_ZM4_PLUS_IM4 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double ZM4 = 0;
            double AA = 0;
            double IM4 = 0;

            if (arguments.Contains("ZM4")) ZM4 = arguments["ZM4"];
            if (arguments.Contains("AA")) AA = arguments["AA"];
            if (arguments.Contains("IM4")) IM4 = arguments["IM4"];


            return AA + ZM4 + IM4;
        }

    }
}
