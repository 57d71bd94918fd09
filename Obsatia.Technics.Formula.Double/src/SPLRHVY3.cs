/*
 * Returns half of B3 minus half of B1, plus SB only when SB is present. B1 = 100, B3 = 60 and SB =
 * 30 give -50 + 30 + 30 = 10.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    internal class SPLRHVY3 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double B1 = 0;
            if (arguments.Contains("B1"))
                B1 = (double)arguments["B1"];

            double B3 = 0;
            if (arguments.Contains("B3"))
                B3 = (double)arguments["B3"];
            double Y3 = -B1/2 + B3/2;
            if (arguments.Contains("SB"))
            {
                double SB = (double) arguments["SB"];
                Y3 += SB;
            }
            return Y3;
        }
    }
}
