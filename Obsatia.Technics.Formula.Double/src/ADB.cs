/*
 * Returns the argument ADB, falling back to 2 when it is missing or exactly zero, so zero never
 * comes back.
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.Double
{
    public class ADB : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double Result = 2.0;

            if (arguments.Contains("ADB") && ( arguments["ADB"] != 0 )) 
                 Result = arguments["ADB"];

            return Result;
        }

    }
}
