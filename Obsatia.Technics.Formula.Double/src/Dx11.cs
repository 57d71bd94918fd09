/*
 * Returns the D argument times 1.1, so D 50 gives 55. A missing D gives 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class Dx11:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double D = 0;
            if (arguments.Contains("D")) D = (double)arguments["D"];
            return D * 1.1;
        }

        #endregion
    }
}
