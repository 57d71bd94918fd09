/*
 * Returns T1 − IL1 + BISTR + B1/2, and adds WD only when IL1 is positive. Defaults are T1 90, WD
 * 1, IL1 70, BISTR 100 and B1 0.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    internal class T_BISTR_HALFB1_WD_MIN_IL : IDoubleFormula
    {
        /// <summary>
        /// T = T_BISTR_HALFB1_WD_MIN_IL
        /// </summary>
        /// <param name="arguments"></param>
        /// <returns></returns>
        public double Evaluate(ArgumentCollection arguments)
        {
            double B1 = 0.0;
            if (arguments.Contains("B1"))
                B1 = (double)arguments["B1"];

            double T1 = 90.0;
            double WD = 1.0;
            double IL1 = 70.0;
            double BISTR = 100.0;

            if (arguments.Contains("T1"))
                T1 = (double)arguments["T1"];
            if (arguments.Contains("WD"))
                WD = (double)arguments["WD"];
            if (arguments.Contains("IL1"))
                IL1 = (double)arguments["IL1"];
            if (arguments.Contains("BISTR"))
                BISTR = (double)arguments["BISTR"];
            // An empty collection gives 90 − 70 + 100 + 0 + 1 = 121. With IL1 = 0, WD is dropped,
            // so BISTR 100 and B1 200 give 90 + 100 + 100 = 290.
            return T1 - IL1 + BISTR + B1 * 0.5 + (IL1 > 0.0 ? WD : 0.0);
        }
    }
}
