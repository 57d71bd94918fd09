/*
 * Returns the argument BDHH as given, and returns 25.0 only when it is absent.
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.Double
{
    public class BDHH : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double BDHH = 25.0;

            if (arguments.Contains("BDHH")) BDHH = arguments["BDHH"];

            return BDHH;
        }
    }


}
