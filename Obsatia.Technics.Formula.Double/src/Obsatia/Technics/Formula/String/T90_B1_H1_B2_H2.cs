/*
 * Builds "T90_{B1}x{H1}_{B2}x{H2}" from four required arguments, so a missing one throws. For
 * example, B1 = 100, H1 = 50, B2 = 80 and H2 = 40 give "T90_100x50_80x40".
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.String
{
    class T90_B1_H1_B2_H2 : IStringFormula
    {
        public string Evaluate(ArgumentCollection arguments)
        {
            double B1;
            double H1;
            double B2;
            double H2;

            B1 = arguments["B1"];
            H1 = arguments["H1"];
            B2 = arguments["B2"];
            H2 = arguments["H2"];

            return "T90_" + B1.ToString() + "x" + H1.ToString() + "_" + B2.ToString() + "x" + H2.ToString();
        }
    }
}
