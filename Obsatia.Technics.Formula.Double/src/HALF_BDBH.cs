/*
 * Returns half of the BDBH argument, so BDBH 30 gives 15. A missing BDBH gives 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class HALF_BDBH:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double BDBH=0;
            if (arguments.Contains("BDBH")) BDBH = (double)arguments["BDBH"];
            return BDBH / 2;
        }

        #endregion
    }
}
