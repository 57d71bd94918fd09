using System;

namespace Obsatia.Technics.Formula.Double
{
    class L1A_MIN_HALF_Dx06 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double L1A = 0.0;

            if (arguments.Contains("L1A"))
                L1A = (double)arguments["L1A"];

            // Without D the half term is 10 / 2 = 5; with D it is D * 0.6 / 2, so D = 50 subtracts 15.
            double D = 10.0;
            if (arguments.Contains("D"))
            {
                D = (double)arguments["D"] * 0.6;
            }

            return L1A - D / 2.0;
        }
    }
}
