/*
 * Returns B1A when it is present and non-zero. Otherwise it returns B minus 20 when B exists (B =
 * 100 gives 80), else 0.9 times D when D exists (D = 50 gives 45), else 0.
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.Double
{
    public class B1A : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double value = 0;

            if (arguments.Contains("B1A")) value = arguments["B1A"];
            if (value.Equals(0))
            {
                if (arguments.Contains("B"))
                {
                    value = arguments["B"] - 20;
                }
                else if (arguments.Contains("D")) value = arguments["D"] * 0.9;
            }

            return value;
        }
    }


}
