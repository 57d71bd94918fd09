/*
 * Returns BDW, or 15 when BDW is absent. An explicit BDW of zero falls back to DU1, else to D1
 * times 1.2 (D1 = 10 gives 12), else stays 0. The fallback never runs when BDW is missing.
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.Double
{
    public class BDW : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double Result = 15.0;

            if (arguments.Contains("BDW")) { Result = arguments["BDW"]; }

            if (Result.Equals(0))
            {
                if (arguments.Contains("DU1"))
                {
                    Result = arguments["DU1"];
                }
                else if (arguments.Contains("D1"))
                {
                    Result = arguments["D1"] * 1.2;
                }
            }

            return Result;
        }
    }
}
