/*
 * Returns lp2 + lp3, where lp3 is taken from LP3 or, while it stays below 0.01, from up to three
 * fallbacks tried in order: EF010757 and EF010756, then LE1 and LE4, then L and HBLM. lp2 comes
 * from LP2 or a third of L minus HBLM. A later fallback replaces an earlier result only if that
 * result is still below 0.01.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    class LP2_PLUS_LP3 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double lp2 = 0.0;
            double lp3 = 0.0;

            if (arguments.Contains("LP3"))
            {
                lp3 = (double)arguments["LP3"];
            }

            // The lp3 < 0.01 test lets this branch run when LP3 is missing, zero or negative.
            if (arguments.Contains("EF010757") && arguments.Contains("EF010756") && lp3 < 0.01)
            {
                double AFSCH = 5;
                double LE7 = 0.0;
                double LE6 = 0.0;

                LE6 = (double)arguments["EF010756"];
                LE7 = (double)arguments["EF010757"];

                if (arguments.Contains("AFSCH"))
                    AFSCH = (double)arguments["AFSCH"];

                // Example: EF010757 = 60, EF010756 = 20, AFSCH absent gives 60 - 10 - 5 = 45.
                lp3 = LE7 - LE6 / 2.0 - AFSCH;
            }

            if (arguments.Contains("LE1") && arguments.Contains("LE4") && lp3 < 0.01)
            {
                double LE1 = 0.0;
                double LE4 = 0.0;
                double AFSP = 0.0;

                LE1 = (double)arguments["LE1"];
                LE4 = (double)arguments["LE4"];

                // The allowance is a fifth of the gap when the gap is under 50, else a flat 10; a
                // gap of 8 gives 8 - 1.6 = 6.4.
                if (LE4 - LE1 / 2.0 < 50.0)
                {
                    AFSP = (LE4 - LE1 / 2.0) / 5.0;
                }
                else
                {
                    AFSP = 10.0;
                }

                // Example: LE4 = 80, LE1 = 20 gives a gap of 70, so AFSP is 10 and lp3 = 60.
                lp3 = LE4 - LE1 / 2.0 - AFSP;
            }

            if (arguments.Contains("L") && arguments.Contains("HBLM") && lp3 < 0.01)
            {
                double L = 0.0;
                double HBLM = 0.0;
                double AFSCH = 5;

                if (arguments.Contains("AFSCH"))
                    AFSCH = (double)arguments["AFSCH"];

                L = (double)arguments["L"];
                HBLM = (double)arguments["HBLM"];

                // Example: L = 100, HBLM = 40, AFSCH absent gives 20 - 5 = 15.
                lp3 = (L - HBLM) / 3.0 - AFSCH;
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

                // Unlike the lp3 fallback, this value subtracts no AFSCH, so the same L = 100 and
                // HBLM = 40 give 20.
                lp2 = (L - HBLM) / 3.0;
            }

            return lp2 + lp3;
        }

    }
}
