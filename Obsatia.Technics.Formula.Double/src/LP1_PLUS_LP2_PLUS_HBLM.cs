/*
 * Sums LP1, LP2 and HBLM, deriving LP1 or LP2 when missing from a third of L minus HBLM, provided
 * L and HBLM are both present; the derived LP1 also subtracts AFSCH, which defaults to 5.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    class LP1_PLUS_LP2_PLUS_HBLM : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double lp1 = 0.0;
            double lp2 = 0.0;
            double hblm = 0.0;

            if (arguments.Contains("LP1"))
            {
                lp1 = (double)arguments["LP1"];
            }
            else if (arguments.Contains("L") && arguments.Contains("HBLM"))
            {
                double L = 0.0;
                double AFSCH = 5;

                if (arguments.Contains("AFSCH"))
                    AFSCH = (double)arguments["AFSCH"];

                L = (double)arguments["L"];
                // hblm is set here while deriving lp1, but it is read again below regardless.
                hblm = (double)arguments["HBLM"];

                lp1 = (L - hblm) / 3.0 - AFSCH;
            }

            if (arguments.Contains("LP2"))
            {
                lp2 = (double)arguments["LP2"];
            }
            else if (arguments.Contains("L") && arguments.Contains("HBLM"))
            {
                double L = 0.0;

                L = (double)arguments["L"];
                hblm = (double)arguments["HBLM"];

                lp2 = (L - hblm) / 3.0;
            }

            // HBLM is read again unconditionally so it is added even when LP1 and LP2 both came
            // from their own arguments; otherwise hblm would stay 0 then.
            if (arguments.Contains("HBLM"))
                hblm = (double)arguments["HBLM"];

            // Example: LP1 = 10, LP2 = 15, HBLM = 40 gives 65.
            return lp1 + lp2 + hblm;
        }

    }
}
