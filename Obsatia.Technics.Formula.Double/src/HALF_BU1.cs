/*
 * Returns half of the BU1 argument, so BU1 45 gives 22.5. A missing BU1 counts as 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class HALF_BU1:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double BU1=0;
            double retval =0;
            if (arguments.Contains("BU1")) BU1 = (double)arguments["BU1"];
            retval = BU1 / 2;
            return retval;
        }

        #endregion
    }
}
