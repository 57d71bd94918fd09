/*
 * Returns twice FPO minus 5 when FPO is present, else D2 times 1.1, else 0; FPO wins even if D2 is
 * also given. FPO 30 gives 50, D2 100 gives 110.
 */
using System;
namespace Obsatia.Technics.Formula.Double
{
    public class HDK : IDoubleFormula
    {
        #region IDoubleFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double hdk = 0;
            double fpo = 0;
            if (arguments.Contains("FPO"))
            {
                fpo = (double)arguments["FPO"];
                hdk = (fpo - 5) * 2;
            }
            else if (arguments.Contains("D2"))
            {
                hdk = (double)arguments["D2"];
                hdk *= 1.1;
            }

            return hdk;
        }

        #endregion
    }
}
