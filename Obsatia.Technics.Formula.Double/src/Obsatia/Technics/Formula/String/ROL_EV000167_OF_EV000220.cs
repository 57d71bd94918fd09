/*
 * Returns "EV000167" when ROL is missing or exactly zero, and "EV000220" for any other value.
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.String
{
    class ROL_EV000167_OF_EV000220 : IStringFormula
    {
        public string Evaluate(ArgumentCollection arguments)
        {
            double ROL;
            string res =  "EV000220";

            if (arguments.Contains("ROL")) ROL = arguments["ROL"]; else ROL = 0;
            if (ROL.Equals(0)) res = "EV000167";
            return res;
        }
    }
}
