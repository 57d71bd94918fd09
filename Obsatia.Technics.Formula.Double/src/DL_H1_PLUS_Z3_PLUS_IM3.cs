/*
 * Sums the DL_H1, Z3 and IM3 arguments. Each is read on its own and counts as 0 when missing. For
 * example, DL_H1 100, Z3 20 and IM3 5 give 125.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class DL_H1_PLUS_Z3_PLUS_IM3:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double DL_H1=0;
            double Z3=0;
            double IM3=0;
            if (arguments.Contains("DL_H1")) DL_H1 = (double)arguments["DL_H1"];
            if (arguments.Contains("Z3")) Z3 = (double)arguments["Z3"];
            if (arguments.Contains("IM3")) IM3 = (double)arguments["IM3"];

            return DL_H1 + Z3 + IM3;
        }

        #endregion
    }
}
