/*
 * Returns the sum of BDLL and BDLR, each defaulting to 25 when absent. Both missing gives 50; BDLL
 * = 30 alone gives 55.
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.Double
{
    public class BDLL_PLUS_BDLR : IDoubleFormula 
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double returnvalue = 20.0;

            double BDLL = 25.0;

            if (arguments.Contains("BDLL")) BDLL = arguments["BDLL"];
            double BDLR = 25.0;

            if (arguments.Contains("BDLR")) BDLR = arguments["BDLR"];

            returnvalue = BDLL + BDLR;

            return returnvalue;

        }
    }
}
