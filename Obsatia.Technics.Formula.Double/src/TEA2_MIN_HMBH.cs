/*
 * Returns tea2 minus hmbh, each chosen through fallbacks. tea2 is TEA2; if that is 0 or absent it
 * becomes LE2 + L3BP, and 5 if still 0. hmbh is LE2, else HMBH, else 50.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class TEA2_MIN_HMBH : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double hmbh = 50;

            double tea2 = 0;

            if (arguments.Contains("TEA2"))
            {
                tea2 = (double)arguments["TEA2"];
            }

            if (tea2 == 0)
            {
                double le2 = 0;
                double l3bp = 0;

                if (arguments.Contains("LE2"))
                {
                    le2 = (double)arguments["LE2"];
                }

                if (arguments.Contains("L3BP"))
                {
                    l3bp = (double)arguments["L3BP"];
                }

                tea2 = le2 + l3bp;

            }

            if (tea2 == 0)
            {
                tea2 = 5;
            }

            // LE2 is checked before HMBH and so can feed both tea2 and hmbh; LE2 = 100 alone gives
            // tea2 100, hmbh 100 and a result of 0.
            if (arguments.Contains("LE2"))
                hmbh = (double)arguments["LE2"];
            else if (arguments.Contains("HMBH"))
                hmbh = (double)arguments["HMBH"];

            // A zero hmbh becomes 1.25 × HD when HD exists and otherwise stays 0.
            if (hmbh.Equals(0))
            {
                if (arguments.Contains("HD"))
                {
                    hmbh = (double)arguments["HD"] * 1.25;
                }
            }

            return tea2 - hmbh;
        }
    }
}
