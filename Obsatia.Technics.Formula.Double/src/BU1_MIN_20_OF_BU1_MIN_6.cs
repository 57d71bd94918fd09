/*
 * Subtracts 20 from BU1 when DN1 exceeds 40, and 6 otherwise. Missing arguments count as 0.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class BU1_MIN_20_OF_BU1_MIN_6:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double DN1=0;
            double BU1=0;
            double retval = 0;

            if (arguments.Contains("DN1")) DN1 = (double)arguments["DN1"];
            if (arguments.Contains("BU1")) BU1 = (double)arguments["BU1"];


            // The test is strictly greater. With BU1 100, a DN1 of exactly 40 takes the minus-6
            // branch and gives 94, while DN1 41 gives 80.
            if (DN1 > 40)
            {
                retval = BU1 - 20;
            }
            else
            {
                retval = BU1 - 6;
            }

            return retval;
        }

        #endregion
    }
}
