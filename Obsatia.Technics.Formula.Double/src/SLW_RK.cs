/*
 * Takes the larger of DU1 and DU2, halves it and scales it by 1.2. It then multiplies by the sine
 * of the fixed radian value passed to Math.Sin.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    class SLW_RK:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double DU1=0;
            double DU2=0;
            double mal=0;
            double SLW =0;
            if (arguments.Contains("DU1")) DU1 = (double)arguments["DU1"];
            if (arguments.Contains("DU2")) DU2 = (double)arguments["DU2"];

            // Ties use DU1. For example, DU1 100 and DU2 80 give a factor of 60 before the sine.
            if (DU2 > DU1)
            {
                mal = DU2 / 2 * 1.2;
            }
            else
            {
                mal = DU1 / 2 * 1.2;
            }
            SLW = mal * Math.Sin(2.0933333333333333);

            return SLW;
        }

        #endregion
    }
}
