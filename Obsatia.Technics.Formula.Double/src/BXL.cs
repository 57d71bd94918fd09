/*
 * Returns BXL when it is below ZM2, and ZM2 minus 1 otherwise. BXL 5 with ZM2 3 gives 2, and equal
 * values also take the minus-1 branch.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    public class BXL:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            var zm2=new DoubleParameter("ZM2",2.0,arguments);
            var bxl=new DoubleParameter("BXL",1,arguments);
            if ((double)bxl < (double) zm2) return (double)bxl;
            return (double) zm2-1;
        }

        #endregion
    }
}
