/*
 * Takes 80 percent of the D1 argument while D1 is below 140, and returns 140 itself from 140
 * upward. D1 100 gives 80, and D1 150 gives 140.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class DN1_X_08_OF_140:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double D1=0;
            double rett = 0;
            if (arguments.Contains("D1")) D1 = (double)arguments["D1"];
            if (D1 < 140)
            {
                rett = D1 * 0.8;
            }
            else
            {
                rett = 140;
            }
            return rett;
        }

        #endregion
    }
}
