/*
 * Returns "EV012331" only when HOEK equals exactly 45. Any other value, such as 45.0001, and a
 * missing HOEK give "EV020016".
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.String
{
    class HOEK_EV020016_OF_EV012331 : IStringFormula
    {
        public string Evaluate(ArgumentCollection arguments)
        {
            double HOEK;
            string res = "EV020016";

            if (arguments.Contains("HOEK")) HOEK = arguments["HOEK"]; else HOEK = 0;
            if (HOEK.Equals(45)) res = "EV012331";
            return res;
        }
    }
}
