/*
 * Builds "RH2RO_{B1}x{H1}_{D2}" from three required numbers, formatted with the current culture.
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.String
{
    class RH2RO_B1_H1_D2 : IStringFormula
    {
        public string Evaluate(ArgumentCollection arguments)
        {
            double B1;
            double H1;
            double D2;


            B1 = arguments["B1"];
            H1 = arguments["H1"];
            D2 = arguments["D2"];

            return "RH2RO_" + B1.ToString() + "x" + H1.ToString() + "_" + D2.ToString();
        }
    }
}
