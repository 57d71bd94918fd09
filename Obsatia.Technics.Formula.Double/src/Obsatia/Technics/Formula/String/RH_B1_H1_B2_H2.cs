/*
 * Builds "RH_{B1}x{H1}_{B2}x{H2}", with a third "_{B3}x{H3}" part only when B3 is non-zero and
 * differs from B2. For example, B1 = 100, H1 = 50, B2 = 80, H2 = 40 with B3 = 80 gives
 * "RH_100x50_80x40", and B3 = 60 with H3 = 30 appends "_60x30".
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.String
{
    class RH_B1_H1_B2_H2 : IStringFormula
    {
        public string Evaluate(ArgumentCollection arguments)
        {
            double B1;
            double H1;
            double B2;
            double H2;

            double B3;
            double H3;

            B1 = arguments["B1"];
            H1 = arguments["H1"];
            B2 = arguments["B2"];
            H2 = arguments["H2"];

            B3 = 0;
            H3 = 0;

            // Once B3 is supplied, H3 must be supplied too, or the indexer throws.
            if (arguments.Contains("B3"))
            {
                B3 = arguments["B3"];
                H3 = arguments["H3"];
            }

            string res = "RH_" + B1.ToString() + "x" + H1.ToString() + "_" + B2.ToString() + "x" + H2.ToString();
            if (B3 != B2 && B3 != 0)
            {
                res = res + "_" + B3.ToString() + "x" + H3.ToString();
            }

            return res;
        }
    }
}
