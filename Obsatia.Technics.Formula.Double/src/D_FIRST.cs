/*
 * Scans D1 through D14 in order and returns the first positive value it finds.
 */
using System;
using System.Linq;

namespace Obsatia.Technics.Formula.Double
{
    internal class D_FIRST : IDoubleFormula
    {
        #region Methods

        #region Implementation of IDoubleFormula

        public double Evaluate(ArgumentCollection arguments)
        {
            double ret = 0;
            // The bound 15 stops the scan after D14. If no value is positive, ret keeps the last
            // present Dn read, which may be 0 or negative, or stays 0 when none exist.
            for (int i = 1; i < 15; i++)
            {
                if (arguments.Contains(string.Format("D{0}",i)))
                {
                    ret = (double)arguments[string.Format("D{0}", i)];
                    if (ret > 0)
                        break;
                }
            } 
            return ret;
        }
        #endregion

        #endregion //Methods

    }
}
