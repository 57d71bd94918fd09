/*
 * Takes lp4 from LP4 or, while it is below 0.01, from LE2 and LE4, then from EF010745 and
 * EF010729, and returns it minus half of TEA_3, which counts as 0 when absent.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    class LP4_MIN_HALF_TEA_3 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double lp4 = 0.0;
            if(arguments.Contains("LP4"))
            {
                lp4 = (double)arguments["LP4"];
            }

            if (arguments.Contains("LE2") && arguments.Contains("LE4") && lp4 < 0.01)
            {
                double LE2 = 0.0;
                double LE4 = 0.0;

                LE2 = (double)arguments["LE2"];
                LE4 = (double)arguments["LE4"];

                // Midpoint of LE4 and LE2: LE4 = 20, LE2 = 60 gives 40.
                lp4 = LE4 + (LE2 - LE4) / 2.0;
            }

            if (arguments.Contains("EF010745") && arguments.Contains("EF010729") && lp4 < 0.01)
            {
                double LE8 = 0.0;
                double LE5 = 0.0;

                LE8 = (double)arguments["EF010745"];
                LE5 = (double)arguments["EF010729"];

                // Example: EF010745 = 30, EF010729 = 20 gives 40.
                lp4 = LE8 + LE5 / 2.0;
            }

            double tea3 = 0.0;
            if(arguments.Contains("TEA_3"))
                tea3 = (double)arguments["TEA_3"];

            // Example: lp4 = 40, TEA_3 = 10 gives 35.
            return lp4 - tea3 / 2.0; 
        }

    }
}
