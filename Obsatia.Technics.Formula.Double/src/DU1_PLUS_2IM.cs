/*
 * Returns DU1 plus twice IM, counting each as 0 when it is missing. DU1 80 and IM 5 give 90.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class DU1_PLUS_2IM:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double DU1=0;
            double IM=0;
            if (arguments.Contains("DU1")) DU1 = (double)arguments["DU1"];
            if (arguments.Contains("IM")) IM = (double)arguments["IM"];
            return DU1 + 2 * IM;
        }

        #endregion
    }
}
