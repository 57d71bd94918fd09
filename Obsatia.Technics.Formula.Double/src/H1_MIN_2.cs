/*
 * Returns H1 minus 2, counting a missing H1 as 0, so an empty collection gives -2.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class H1_MIN_2:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double H1=0;
            if (arguments.Contains("H1")) H1 = (double)arguments["H1"];
            return H1 - 2;
        }

        #endregion
    }
}
