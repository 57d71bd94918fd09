/*
 * Returns "EV000167" when PBL is missing or exactly zero, and "EV000220" for any other value.
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.String
{
    class PBL_EV000167_OF_EV000220 : IStringFormula
    {
        public string Evaluate(ArgumentCollection arguments)
        {
            double PBL;
            string res = "EV000220";

            if (arguments.Contains("PBL")) PBL = arguments["PBL"]; else PBL = 0;
            if (PBL.Equals(0)) res = "EV000167";
            return res;
        }
    }
}
