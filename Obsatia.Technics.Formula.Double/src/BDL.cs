/*
 * Returns BDL when it is present, else the argument %ARM% when that is present, else 100. A BDL of
 * zero still wins.
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.Double
{
    public class BDL  : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double Result = 100.0;


            if (arguments.Contains("BDL")) Result = arguments["BDL"]; else if (arguments.Contains("%ARM%")) Result = arguments["%ARM%"];

            return Result;
        }
    }
}
