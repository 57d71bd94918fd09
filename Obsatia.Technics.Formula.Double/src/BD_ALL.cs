/*
 * Returns 1 only when BDL, BDW and BDO are all present and strictly positive. Otherwise it returns
 * 0, and a missing argument counts as zero.
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.Double
{
    public class BD_ALL : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double BDL = 0;
            double BDW = 0;
            double BDO = 0;

            if (arguments.Contains("BDL")) BDL = arguments["BDL"];
            if (arguments.Contains("BDW")) BDW = arguments["BDW"];
            if (arguments.Contains("BDO")) BDO = arguments["BDO"];

            if (BDL > 0 && BDW > 0 && BDO > 0)
                return 1;
            else
                return 0;
        }
    }
}
