/*
 * Returns the constant 15 for any argument collection, without reading any of its entries.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    public class FIFTEEN : IDoubleFormula
    {
        # region IDoubleFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            return 15;
        }

        #endregion
    }
}
