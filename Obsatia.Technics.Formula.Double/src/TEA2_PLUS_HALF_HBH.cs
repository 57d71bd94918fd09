/*
 * Adds half of HBH to tea2. tea2 is TEA2; if that is 0 or absent it becomes LE2 + L3BP, and 5 if
 * that sum is still 0. HBH defaults to 50 when absent.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class TEA2_PLUS_HALF_HBH : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double hbh = 50;

            double tea2 = 0;

            if (arguments.Contains("TEA2"))
            {
                tea2 = (double)arguments["TEA2"];
            }

            // The fallback also runs when TEA2 is present but exactly 0.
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

            if (arguments.Contains("HBH"))
                hbh = (double)arguments["HBH"];

            // With no arguments, 5 + 50 / 2 gives 30; TEA2 = 200 and HBH = 40 give 220.
            return tea2 + hbh / 2;
        }
    }
}
