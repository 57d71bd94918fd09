/*
 * Returns the D argument times 0.4, so D 50 gives 20. A missing D gives 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class Dx04:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double D = 0;
            if (arguments.Contains("D")) D = (double)arguments["D"];
            return D * 0.4;
        }

        #endregion
    }
}
