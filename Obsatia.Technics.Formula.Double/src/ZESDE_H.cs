/*
 * Returns one sixth of H, read through a DoubleParameter built from the name H, the value 0 and
 * the arguments.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    public class ZESDE_H : IDoubleFormula
    {
        # region IDoubleFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            DoubleParameter hParameter = new DoubleParameter("H", 0, arguments);
            return (double)hParameter / 6;
        }

        #endregion
    }
}
