/*
 * Always returns 1.0 and ignores the argument collection entirely.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    public class BOOTRUE:IDoubleFormula
    {
        #region IFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            return 1.0;
        }

        #endregion
    }
}
