/*
 * Builds "K_{B1}x{H1}"; both arguments are required, and the numbers are formatted with the
 * current culture.
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.String
{
    class K_B1_H1 : IStringFormula
    {
        public string Evaluate(ArgumentCollection arguments)
        {
            double B1;
            double H1;


            B1 = arguments["B1"];
            H1 = arguments["H1"];

            return "K_" + B1.ToString() + "x" + H1.ToString();
        }
    }
}
