/*
 * Returns the argument AFSCH when it is greater than zero; when it is missing, zero or negative,
 * returns 5.
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.Double
{
    public class AFSCH : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double Result = 5;

            if (arguments.Contains("AFSCH") && (arguments["AFSCH"] > 0))
                 Result = arguments["AFSCH"];
            return Result;
        }
    }
}
