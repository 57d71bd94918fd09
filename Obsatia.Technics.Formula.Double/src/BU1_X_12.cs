/*
 * Scales BU1 by 1.2, not by 12. BU1 50 gives 60, and a missing BU1 gives 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class BU1_X_12:IDoubleFormula
    {

        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double BU1 = 0;
            if (arguments.Contains("BU1")) BU1 = (double)arguments["BU1"];
            return BU1 * 1.2;
        }

        #endregion
    }
}
