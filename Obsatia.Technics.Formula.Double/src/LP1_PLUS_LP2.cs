/*
 * Sums two values, each taken from its own argument (LP1, LP2) or, when that is missing but L and
 * HBLM are both present, derived as a third of L minus HBLM. The derived LP1 also subtracts AFSCH,
 * which defaults to 5.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    class LP1_PLUS_LP2 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double lp1 = 0.0;
            double lp2 = 0.0;

            if (arguments.Contains("LP1"))
            {
                lp1 = (double)arguments["LP1"];
            }
            else if (arguments.Contains("L") && arguments.Contains("HBLM"))
            {
                double L = 0.0;
                double HBLM = 0.0;
                double AFSCH = 5;

                if (arguments.Contains("AFSCH"))
                    AFSCH = (double)arguments["AFSCH"];

                L = (double)arguments["L"];
                HBLM = (double)arguments["HBLM"];

                // Example: L = 100, HBLM = 40, AFSCH absent gives 20 - 5 = 15 for lp1 and 20 for
                // lp2, so 35 in total.
                lp1 = (L - HBLM) / 3.0 - AFSCH;
            }

            if (arguments.Contains("LP2"))
            {
                lp2 = (double)arguments["LP2"];
            }
            else if (arguments.Contains("L") && arguments.Contains("HBLM"))
            {
                double L = 0.0;
                double HBLM = 0.0;

                L = (double)arguments["L"];
                HBLM = (double)arguments["HBLM"];

                lp2 = (L - HBLM) / 3.0;
            }

            // Either term stays 0 when neither its own argument nor both L and HBLM are present.
            return lp1 + lp2;
        }

    }
}
