/*
 * Returns BU1 plus 10. A missing BU1 is treated as 0, so an empty collection gives 10.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class BU1_PLUS_10:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double BU1 =0;
            double retval = 0;

            if (arguments.Contains("BU1")) BU1 = (double)arguments["BU1"];

            retval = BU1 + 10;

            return retval;
        }

        #endregion
    }
}
