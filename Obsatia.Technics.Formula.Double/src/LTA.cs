/*
 * Computes H minus (ZDT minus HOH) minus 80, reading each through a DoubleParameter built with
 * 275, 99 and 0 respectively alongside the names.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    public class LTA : IDoubleFormula
    {
        #region IDoubleFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            DoubleParameter hParameter = new DoubleParameter("H", 275, arguments);
            DoubleParameter zdtParameter = new DoubleParameter("ZDT", 99, arguments);
            DoubleParameter hohParameter = new DoubleParameter("HOH", 0, arguments);

            double lta = (double)hParameter - ((double)zdtParameter - (double)hohParameter) - 80;
            // A result below 2 becomes 2; H 150, ZDT 99 and HOH 0 give −29, which is raised to 2.
            if (lta < 2) lta = 2;
            return lta;
        }

        #endregion
    }
}
