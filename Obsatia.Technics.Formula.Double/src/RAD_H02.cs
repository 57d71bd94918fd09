/*
 * Returns 20% of RAD_H, using 500 when RAD_H is absent, so the result without arguments is 100.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    [DoubleFormula]
    internal class RAD_H02 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 500;

            if (arguments.Contains("RAD_H"))
                result = (double)arguments["RAD_H"];

            return result * 0.2;
        }
    }
}
