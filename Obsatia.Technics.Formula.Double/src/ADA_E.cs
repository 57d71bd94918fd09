/*
 * Returns 0 when ADA is absent, or equals exactly 0 or 90. Any other ADA value, such as 45, gives
 * 1.
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.Double
{
    public class ADA_E : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double Result = 0;

            if (arguments.Contains("ADA"))
             Result = ((( arguments["ADA"] == 0) || (arguments["ADA"] == 90)) ? 0 : 1);
            return Result;
        }
    }
}
